// Stand-in of the CAD host's .NET API (not the real product): a named record.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A record of a symbol table.
    /// </summary>
    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }
}
