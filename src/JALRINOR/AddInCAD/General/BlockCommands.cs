/*
 * Adds commands that save preview images of chosen DWG files and that locate block references in
 * the active drawing. BlockFind and FindBlockInclude each start by erasing the marker lines that
 * an earlier search left on the find layer. Each then prompts for text, gathers block reference
 * ids and hands them to the BlockFind overload. That overload draws a line from the maximum corner
 * of the drawing extents to each match. FindBlockInclude gathers every block reference and leaves
 * it to the overload to keep only names that contain the typed text.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using SYNEVAN.AddInCAD.Tools;
using JALRINOR.AddInCAD.Basic;

namespace JALRINOR.AddInCAD.General
{
    public class BlockCommands : BasicCommamd
    {
        [CommandMethod("WindowsThumbnail")]
        public void WindowsThumbnail()
        {
            try
            {
                // The dialog accepts several DWG files at once; if it is cancelled, the command
                // ends without doing anything.
                var dwgFiles = new OpenFileDialog("请选择生成预览图的文件", "", "dwg", "", OpenFileDialog.OpenFileDialogFlags.AllowMultiple);
                if (dwgFiles.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] dwgs = dwgFiles.GetFilenames();
                    foreach (var dwg in dwgs)
                    {
                        // Each image is requested at 2000 by 1500 and written beside its drawing
                        // with the extension swapped, so plan.dwg gives plan.bmp in the same
                        // folder. An exception on one file ends the loop at that file; images
                        // already written are kept, and the message is shown in an alert.
                        using (System.Drawing.Bitmap thumbnail = WindowsThumbnailProvider.GetThumbnail(
                            dwg, 2000, 1500, ThumbnailOptions.None))
                        {
                            thumbnail.Save(System.IO.Path.ChangeExtension(dwg, "bmp"));
                        }
                    }
                }
            }
            catch (System.Exception error)
            {
                Application.ShowAlertDialog(error.Message);
            }
        }
        /// <summary>
        /// 查找块
        /// </summary>
        [CommandMethod("BlockFind")]
        public  void BlockFind()
        {
            // initialization comes from BasicCommamd; when it returns false, the command ends
            // before it reads the document.
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                // Marker lines from the previous search are erased first, so only the current
                // matches stay marked.
                ObjectId[] oldids = SelectTool.GetEnts(ed, ConstantParameters.LayerFindLine);
                if (oldids != null)
                {
                    EntTools.Erase(oldids);
                }
                PromptResult promptResult = ed.GetString("\n请需要查找的块名称"); 
                if (promptResult.Status == PromptStatus.OK)
                {
                    // The typed text goes to SelectTool.GetBlocklst as the block name; a null
                    // result means nothing is marked.
                    ObjectId[] ids = SelectTool.GetBlocklst(ed, promptResult.StringResult);
                    if (ids != null)
                    {
                        BlockFind(ids, true);
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// 查找块
        /// </summary>
        [CommandMethod("FindBlockInclude")]
        public void FindBlockInclude()
        {
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                ObjectId[] oldids = SelectTool.GetEnts(ed, ConstantParameters.LayerFindLine);
                if (oldids != null)
                {
                    EntTools.Erase(oldids);
                }
                PromptResult promptResult = ed.GetString("\n请需要查找块的包含名称");
                if (promptResult.Status == PromptStatus.OK)
                {
                    // All block references are gathered here with no name test; the typed text is
                    // passed to the overload as value, which does the filtering.
                    ObjectId[] ids = SelectTool.GetBlockEnts(ed);
                    if (ids != null)
                    {
                        BlockFind(ids, true, false, false, promptResult.StringResult);
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// Both commands call this with isLine true. The find layer is fetched or created and the
        /// extents' maximum point is read before the transaction, so every marker line starts at
        /// the same corner. When isLine is false, isHighlight and isSel each lead to the same
        /// Highlight call.
        /// </summary>
        public void BlockFind(ObjectId[] objectIds, bool isLine = false, bool isHighlight=false, bool isSel=true,string value="")
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                ObjectId layerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, ConstantParameters.LayerFindLine, 4, false);
                Autodesk.AutoCAD.Geometry.Point3d maxpoint = EntTools.GetAllEntsExtent(doc.Database).MaxPoint;
                using (Transaction objTrans = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in objectIds)
                    {
                        BlockReference block = objTrans.GetObject(id, OpenMode.ForRead) as BlockReference;
                        // A blank value keeps every id. Otherwise String.Contains makes an
                        // ordinal, case-sensitive test, so value DOOR keeps DOOR-01 and drops
                        // door-01.
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            if (!block.Name.Contains(value))
                                continue;
                        }
                        block.UpgradeOpen();
                        if (isLine) {
                            Line line = new Line(maxpoint, block.Position);
                            line.LayerId= layerId;
                            doc.Database.AddToModelSpace(line);
                        }
                        else if (isHighlight) {      
                            block.Highlight();
                        }
                        else if (isSel) {               
                            block.Highlight();
                        }             
                    }
                    objTrans.Commit();
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
    }
}
