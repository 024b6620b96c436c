using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Basic drawing and string helpers.
    /// </summary>
    public static class BasicsTools
    {
        /// <summary>
        /// Adds the entity to the drawing's model space.
        /// </summary>
        public static ObjectId AddToModelSpace(this Database db, Entity ent)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord modelSpace = (BlockTableRecord)trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                ObjectId id = modelSpace.AppendEntity(ent);
                trans.AddNewlyCreatedDBObject(ent, true);
                trans.Commit();
                return id;
            }
        }

        /// <summary>
        /// The last run of digits is the number, the text before it the prefix and after it the
        /// suffix: "A-12B" gives 12, "A-" and "B". With no digit, 0 and the whole string as prefix.
        /// </summary>
        public static int GetInt(string str, ref string prefix, ref string suffix)
        {
            Match match = Regex.Match(str, "[0-9]+", RegexOptions.RightToLeft);
            if (!match.Success)
            {
                prefix = str;
                suffix = "";
                return 0;
            }
            prefix = str.Substring(0, match.Index);
            suffix = str.Substring(match.Index + match.Length);
            return int.Parse(match.Value);
        }
    }
}
