// Stand-in of the CAD program (not the real product): the host's own drawing commands, so that a
// script can make its input.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    /// <summary>
    /// LINE, PLINE, TEXT, MTEXT, LAYER, BLOCK and INSERT; new entities go on the current layer.
    /// </summary>
    internal class DrawingCommands
    {
        static Editor Editor => Application.DocumentManager.MdiActiveDocument.Editor;
        static Database Database => Application.DocumentManager.MdiActiveDocument.Database;

        /// <summary>
        /// One segment is drawn, then the command ends, unlike AutoCAD's LINE, which keeps asking
        /// for next points.
        /// </summary>
        [CommandMethod("LINE")]
        public void Line()
        {
            PromptPointResult start = Editor.GetPoint("Start point");
            if (start.Status != PromptStatus.OK)
                return;
            PromptPointResult end = Editor.GetPoint("End point");
            if (end.Status == PromptStatus.OK)
                Database.ModelSpace.AppendEntity(new Line(start.Value, end.Value));
        }

        /// <summary>
        /// Points until an empty line.
        /// </summary>
        [CommandMethod("PLINE")]
        public void Pline()
        {
            Polyline polyline = new Polyline();
            PromptPointResult point;
            while ((point = Editor.GetPoint("Next point")).Status == PromptStatus.OK)
                polyline.Vertices.Add(point.Value);
            if (point.Status == PromptStatus.None && polyline.NumberOfVertices > 1)
                Database.ModelSpace.AppendEntity(polyline);
        }

        /// <summary>
        /// Insertion point, height, rotation in degrees, string.
        /// </summary>
        [CommandMethod("TEXT")]
        public void Text()
        {
            PromptPointResult point = Editor.GetPoint("Insertion point");
            double? height = point.Status == PromptStatus.OK ? AskNumber("Height") : null;
            double? rotation = height == null ? null : AskNumber("Rotation angle");
            // One string makes one text, unlike AutoCAD's TEXT, which goes on taking lines until
            // an empty one.
            PromptResult text = rotation == null ? null : Editor.GetString("Text");
            if (text?.Status == PromptStatus.OK)
                Database.ModelSpace.AppendEntity(new DBText { Position = point.Value, Height = height.Value, Rotation = rotation.Value * Math.PI / 180, TextString = text.StringResult });
        }

        /// <summary>
        /// Insertion point, height, width, contents.
        /// </summary>
        [CommandMethod("MTEXT")]
        public void Mtext()
        {
            PromptPointResult point = Editor.GetPoint("Insertion point");
            double? height = point.Status == PromptStatus.OK ? AskNumber("Height") : null;
            double? width = height == null ? null : AskNumber("Width");
            PromptResult contents = width == null ? null : Editor.GetString("Contents");
            if (contents?.Status == PromptStatus.OK)
                Database.ModelSpace.AppendEntity(new MText { Location = point.Value, TextHeight = height.Value, Width = width.Value, Contents = contents.StringResult });
        }

        /// <summary>
        /// Makes the layer when it is missing, then makes it current.
        /// </summary>
        [CommandMethod("LAYER")]
        public void Layer()
        {
            // Only a name is asked, unlike AutoCAD's LAYER, which opens the layer manager.
            PromptResult name = Editor.GetString("Layer name");
            if (name.Status != PromptStatus.OK || name.StringResult.Trim().Length == 0)
                return;
            LayerTable layers = Database.Layers;
            Database.Clayer = layers.Has(name.StringResult) ? layers[name.StringResult] : layers.Add(new LayerTableRecord { Name = name.StringResult.Trim() });
        }

        /// <summary>
        /// Name, base point, selection: the selected entities move, keeping their coordinates, into a
        /// new block definition whose Origin is the base point.
        /// </summary>
        [CommandMethod("BLOCK")]
        public void Block()
        {
            PromptResult name = Editor.GetString("Block name");
            if (name.Status != PromptStatus.OK || name.StringResult.Trim().Length == 0)
                return;
            BlockTable blocks = (BlockTable)Database.BlockTableId.Object;
            if (blocks.Has(name.StringResult))
            {
                Editor.WriteMessage("Block " + name.StringResult + " already exists.");
                return;
            }
            PromptPointResult basePoint = Editor.GetPoint("Base point");
            PromptSelectionResult selection = basePoint.Status == PromptStatus.OK ? Editor.GetSelection() : null;
            if (selection?.Status != PromptStatus.OK)
                return;
            BlockTableRecord block = new BlockTableRecord { Name = name.StringResult.Trim(), Origin = basePoint.Value };
            blocks.Add(block);
            foreach (Entity entity in selection.Value.GetObjectIds().Select(id => id.Object).Cast<Entity>())
            {
                Database.ModelSpace.Entities.Remove(entity);
                block.Entities.Add(entity);
            }
        }

        /// <summary>
        /// Block name, insertion point.
        /// </summary>
        [CommandMethod("INSERT")]
        public void Insert()
        {
            PromptResult name = Editor.GetString("Block name");
            if (name.Status != PromptStatus.OK)
                return;
            BlockTable blocks = (BlockTable)Database.BlockTableId.Object;
            if (!blocks.Has(name.StringResult) || name.StringResult.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase))
            {
                Editor.WriteMessage("Unknown block " + name.StringResult + ".");
                return;
            }
            // No scale or rotation is asked for the reference, unlike AutoCAD's INSERT, which
            // prompts for both.
            PromptPointResult point = Editor.GetPoint("Insertion point");
            if (point.Status == PromptStatus.OK)
                Database.ModelSpace.AppendEntity(new BlockReference(point.Value, blocks[name.StringResult]));
        }

        static double? AskNumber(string message)
        {
            while (true)
            {
                PromptResult answer = Editor.GetString(message);
                if (answer.Status != PromptStatus.OK)
                    return null;
                if (double.TryParse(answer.StringResult, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    return value;
                Editor.WriteMessage("Requires a number.");
            }
        }
    }
}
