// Stand-in of the CAD host's .NET API (not the real product): symbol table helpers.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Finds standard records of a drawing.
    /// </summary>
    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db) => ((BlockTable)db.BlockTableId.Object)[BlockTableRecord.ModelSpace];
    }
}
