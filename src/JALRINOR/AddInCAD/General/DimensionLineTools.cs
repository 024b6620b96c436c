/*
 * Labels lines and polyline segments with their length as text on a dedicated layer, and can
 * redraw those labels later. Three static fields are shared across calls: the text height, the
 * cached layer id, and the set of entity ids already labelled. DimLine prompts for lines and
 * lightweight polylines and passes them to the Transaction extension. That extension makes one
 * label per line or segment through the private Line extension and tags it with extended data
 * naming its source. ReDimLine erases everything on the label layer and labels the remembered ids
 * again.
 */
using Autodesk.AutoCAD.ApplicationServices;
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SYNEVAN.AddInCAD.Tools;
using JALRINOR.AddInCAD.Basic;
using JALRINOR.AddInCAD.Basic.Annotations;
using SYNEVAN.AddInCAD.Tools.NewTools;

namespace JALRINOR.AddInCAD.General
{
    /// <summary>
    /// 直线长度标注
    /// </summary>
    public static class DimensionLineTools
    {
        /// <summary>
        /// Zero means unset. The first labelled line sets it to a twentieth of its length, and it
        /// is never reset, so later labels keep that size whatever their length.
        /// </summary>
        static double DimLineTXTheight = 0;//字体高度
        static string DimLineTXTLayerName = "Yz-DimLine-Text";//字体图层名称
        static ObjectId DimLineTXTLayerId = ObjectId.Null;//字体图层对象Id
        /// <summary>
        /// The Transaction overload adds each id that got a label, and nothing clears the set, so
        /// ReDimLine redraws every entity labelled while the class has been loaded.
        /// </summary>
        static ObjectIdCollection DimLineids = new ObjectIdCollection();//已标注的线对象Id
        [CommandMethod("ReDimLine")]
        public static void ReDimLine()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                if (DimLineids == null) return;         
                // The layer id is cached, and taken again when this drawing is not the one it
                // came from.
                if (DimLineTXTLayerId == ObjectId.Null || DimLineTXTLayerId.Database != doc.Database)                  
                    DimLineTXTLayerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, DimLineTXTLayerName, 3, true);
                using (Transaction trans = doc.Database.TransactionManager.StartTransaction())
                {
                    // Every entity on the label layer is erased, whatever created it, before
                    // labels are rebuilt from DimLineids.
                    ObjectId[] oldids = SelectTool.GetEnts(ed, DimLineTXTLayerName);
                    if (oldids !=null)
                    {
                        EntTools.Erase(oldids);
                    }
                    trans.DimLine(DimLineids);
                    trans.Commit();
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// 多线标注
        /// </summary>
        /// <param name="objectIds"></param>
        public static void DimLine(this Transaction trans, ObjectIdCollection objectIds)
        {
                // A failure on one entity is reported and the rest still get labels.
                foreach (ObjectId id in objectIds)
                {
                try
                {
                    ObjectId textId = ObjectId.Null;
                    // Entities other than Line and Polyline pass through with textId still Null,
                    // so they get no label and are not recorded.
                    DBObject dBObject = trans.GetObject(id, OpenMode.ForRead);
                    if (dBObject is Autodesk.AutoCAD.DatabaseServices.Line)
                    {
                        var line = dBObject as Autodesk.AutoCAD.DatabaseServices.Line;
                        textId = line.DimLine();
                    }
                    else if (dBObject is Autodesk.AutoCAD.DatabaseServices.Polyline)
                    {
                        var pl = dBObject as Autodesk.AutoCAD.DatabaseServices.Polyline;
                        // One label is made per segment, so a polyline with 4 vertices gives
                        // segments 0–1, 1–2 and 2–3. Each is measured as the straight line between
                        // its vertices by a temporary Line, which is disposed once its label
                        // exists. No segment from the last vertex back to vertex 0 is labelled.
                        for (int i = 1; i < pl.NumberOfVertices; i++)
                        {
                            using (Autodesk.AutoCAD.DatabaseServices.Line line = new Autodesk.AutoCAD.DatabaseServices.Line(pl.GetPoint3dAt(i - 1), pl.GetPoint3dAt(i)))
                            {
                                textId = line.DimLine();
                            }
                        }
                    }
                    // For a polyline, textId holds only the label of its last segment, so only
                    // that label receives the extended data.
                    if (textId != ObjectId.Null)
                    {
                        if (!DimLineids.Contains(id))
                            DimLineids.Add(id);
                        TypedValueList xdata = new TypedValueList(new Autodesk.AutoCAD.DatabaseServices.TypedValue[] { });
                        // The data is stored under the application name dimline and holds the
                        // source entity id as a string.
                        xdata.Add(DxfCode.ExtendedDataAsciiString, id.ToString());
                        textId.AddXData("dimline", xdata);
                    }
                }
                catch (System.Exception error)
                {
                    Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + error.Message);
                }
            }
        }
        /// <summary>
        /// 多线标注
        /// </summary>
        [CommandMethod("DimLine",CommandFlags.UsePickSet)]
        public static void DimLine()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                // The <or and or> operator pair makes the selection accept either entity type
                // named between them.
                TypedValue[] values = new TypedValue[]{
     new TypedValue((int)DxfCode.Operator,"<or"),
     new TypedValue((int)DxfCode.Start,"LWPOLYLINE"),
     new TypedValue((int)DxfCode.Start,"Line"),
     new TypedValue((int)DxfCode.Operator,"or>")
};
                SelectionFilter filter = new SelectionFilter(values);
                PromptSelectionOptions opts1 = new PromptSelectionOptions();
                opts1.MessageForAdding = "请选择标注的直线或者多段线";
                PromptSelectionResult res1 = ed.GetSelection(opts1, filter);
                if (res1.Status != PromptStatus.OK)
                    return;
                SelectionSet sSet = res1.Value;
                if (sSet == null) return;
                ObjectId[] ids = sSet.GetObjectIds();
                if (ids == null) return;
                // The label layer is fetched or created before the transaction, by the same
                // cached-id rule ReDimLine uses.
                if (DimLineTXTLayerId == ObjectId.Null || DimLineTXTLayerId.Database != doc.Database)
                    DimLineTXTLayerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, DimLineTXTLayerName, 3, true);
                using (Transaction trans = doc.Database.TransactionManager.StartTransaction())
                {
                    trans.DimLine(new ObjectIdCollection(ids));
                    trans.Commit();
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// Builds one label as text L= followed by the length rounded to two places, so a length of
        /// 12.3456 shows L=12.35. The position comes from GetPoint3dAg, applied to the midpoint
        /// with angle line.Angle plus 90 / 180.0 * Math.PI (that is, π/2) and distance equal to the
        /// text height. Take a first line from (0,0) to (100,0): the height becomes 5, the midpoint
        /// is (50,0), the offset angle is π/2, and the text L=100 is given the line's angle 0.
        /// </summary>
        static ObjectId DimLine(this Autodesk.AutoCAD.DatabaseServices.Line line)
        {
            if (DimLineTXTheight == 0)
                DimLineTXTheight = line.Length / 20;
            Point3d midPoint = line.StartPoint.GetMidpoint(line.EndPoint);
            Point3d textPoint = midPoint.GetPoint3dAg(line.Angle + 90 / 180.0 * Math.PI, DimLineTXTheight);
            string textV = string.Format("L={0}", Math.Round(line.Length, 2));
            return textPoint.AddDBtext(textV, DimLineTXTheight, DimLineTXTLayerId, line.Angle, 0.8, AttachmentPoint.MiddleCenter);
        }
    }
}
