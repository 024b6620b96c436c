// Stand-in of the CAD host's .NET API (not the real product): drawing file versions.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The version a drawing is saved as.
    /// </summary>
    public enum DwgVersion
    {
        Current = 0,
    }
}
