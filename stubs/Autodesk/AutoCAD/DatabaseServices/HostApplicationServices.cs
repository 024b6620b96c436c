// Stand-in of the CAD host's .NET API (not the real product): the host's services.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The drawing that commands work on.
    /// </summary>
    public static class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }
    }
}
