// Stand-in of the CAD host's .NET API (not the real product): how a colour is given.
namespace Autodesk.AutoCAD.Colors
{
    /// <summary>
    /// The ways a colour can be given; only the colour index is known here.
    /// </summary>
    public enum ColorMethod
    {
        ByAci = 195,
    }
}
