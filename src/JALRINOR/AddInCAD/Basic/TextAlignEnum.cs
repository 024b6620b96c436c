namespace JALRINOR.AddInCAD.Basic
{
    /// <summary>
    /// How TextAlign lines texts up.
    /// </summary>
    public enum TextAlignEnum
    {
        top,
        bottom,
        center,
        left,
        right
    }
}
