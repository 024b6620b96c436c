using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Finds and selects entities; each method returns null when nothing is found or chosen.
    /// </summary>
    public static class SelectTool
    {
        /// <summary>
        /// Every entity of the drawing on the layer.
        /// </summary>
        public static ObjectId[] GetEnts(Editor ed, string layerName)
        {
            return SelectAll(ed, new TypedValue((int)DxfCode.LayerName, layerName));
        }

        /// <summary>
        /// Every block reference of the block name.
        /// </summary>
        public static ObjectId[] GetBlocklst(Editor ed, string blockName)
        {
            return SelectAll(ed, new TypedValue((int)DxfCode.Start, "INSERT"), new TypedValue((int)DxfCode.BlockName, blockName));
        }

        /// <summary>
        /// Every block reference of the drawing.
        /// </summary>
        public static ObjectId[] GetBlockEnts(Editor ed)
        {
            return SelectAll(ed, new TypedValue((int)DxfCode.Start, "INSERT"));
        }

        /// <summary>
        /// The user's selection of single-line and multiline texts.
        /// </summary>
        public static ObjectId[] GetMBTextEnts(Editor ed)
        {
            return SelectMBTexts(ed);
        }

        /// <summary>
        /// The user's selection, by window or by pick, of single-line and multiline texts only.
        /// </summary>
        public static ObjectId[] SelectMBTexts(Editor ed)
        {
            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Operator, "<or"),
                new TypedValue((int)DxfCode.Start, "TEXT"),
                new TypedValue((int)DxfCode.Start, "MTEXT"),
                new TypedValue((int)DxfCode.Operator, "or>")
            };
            PromptSelectionResult result = ed.GetSelection(new SelectionFilter(values));
            return result.Status == PromptStatus.OK ? result.Value.GetObjectIds() : null;
        }

        static ObjectId[] SelectAll(Editor ed, params TypedValue[] values)
        {
            PromptSelectionResult result = ed.SelectAll(new SelectionFilter(values));
            return result.Status == PromptStatus.OK ? result.Value.GetObjectIds() : null;
        }
    }
}
