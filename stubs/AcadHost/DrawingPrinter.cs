// Stand-in of the CAD program (not the real product): prints a drawing as text, at the end of a
// session and as the saved file of Database.SaveAs.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace AcadHost
{
    /// <summary>
    /// One line a layer, one line an entity of model space, one line a group. Highlight and the
    /// pickfirst set are shown on screen only, not in a saved file.
    /// </summary>
    internal static class DrawingPrinter
    {
        /// <summary>
        /// As the saved file of SaveAs, this records only layers, model-space entities and groups,
        /// unlike AutoCAD's SaveAs, which writes a whole DWG including block definitions and
        /// registered applications.
        /// </summary>
        internal static string Print(Database database, ICollection<ObjectId> pickFirst)
        {
            StringBuilder text = new StringBuilder();
            foreach (LayerTableRecord layer in database.Layers.Cast<ObjectId>().Select(id => id.Object))
                text.AppendLine("layer " + layer.Name + " color=" + layer.Color.ColorIndex + " plot=" + (layer.IsPlottable ? "yes" : "no"));
            foreach (Entity entity in database.ModelSpace.Entities.Where(entity => !entity.IsErased))
                text.AppendLine(Describe(entity, pickFirst));
            foreach (KeyValuePair<string, DBObject> group in ((DBDictionary)database.GroupDictionaryId.Object).Live)
                text.AppendLine("group " + group.Key + ":" + string.Concat(((Group)group.Value).GetAllEntityIds().Select(id => " " + id.Object.Handle.ToString("X"))));
            return text.ToString();
        }

        static string Describe(Entity entity, ICollection<ObjectId> pickFirst)
        {
            StringBuilder text = new StringBuilder(entity.Handle.ToString("X") + " " + entity.DxfName);
            text.Append(" layer=" + (entity.LayerId.Object as LayerTableRecord)?.Name + " color=" + entity.ColorIndex);
            switch (entity)
            {
                case Line line:
                    text.Append(" from=" + line.StartPoint + " to=" + line.EndPoint);
                    break;
                case Polyline polyline:
                    text.Append(" points=" + string.Join(" ", polyline.Vertices));
                    break;
                case DBText dbText:
                    text.Append(" at=" + dbText.Position + " text=\"" + dbText.TextString + "\" height=" + Point3d.Format(dbText.Height)
                        + " rotation=" + Degrees(dbText.Rotation) + " widthfactor=" + Point3d.Format(dbText.WidthFactor) + " justify=" + dbText.Justify);
                    break;
                case MText mText:
                    text.Append(" at=" + mText.Location + " text=\"" + mText.Contents.Replace("\n", "\\n") + "\" height=" + Point3d.Format(mText.TextHeight)
                        + " rotation=" + Degrees(mText.Rotation) + " width=" + Point3d.Format(mText.Width));
                    break;
                case BlockReference reference:
                    text.Append(" block=" + reference.Name + " at=" + reference.Position);
                    break;
            }
            if (pickFirst != null && entity.IsHighlighted)
                text.Append(" highlighted");
            if (pickFirst != null && pickFirst.Contains(entity.Id))
                text.Append(" pickfirst");
            if (entity.XData != null)
                text.Append(" xdata=" + string.Join(" ", entity.XData.AsArray().Select(value => value.Value)));
            return text.ToString();
        }

        static string Degrees(double radians) => Point3d.Format(radians * 180 / System.Math.PI);
    }
}
