// Stand-in of the CAD host's .NET API (not the real product): the open documents.
namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// The documents; the host has one.
    /// </summary>
    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }
    }
}
