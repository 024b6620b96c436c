/*
 * Provides commands that manage named groups in the working database; every command except
 * ExportGroup takes the group name from a single-line text the user picks. GetDBTextValue does
 * that picking and returns an empty string on cancel or error, which each caller takes as a signal
 * to stop without committing. The create, add and remove commands force PICKSTYLE to 0 while they
 * run and restore it in finally. The add and remove helpers take one entity selection; in their
 * plural command forms, they keep asking for further group names to apply it to. ExportGroup
 * instead reads text labels on a filter layer and asks BlockTools to export each named group.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using System.IO;
using SYNEVAN.AddInCAD.Tools;
using JALRINOR.AddInCAD.Basic;

namespace SYNEVAN.AddInCAD.General
{
    public class GroupCommands : BasicCommamd
    {
        /// <summary>
        /// 导出选中的分组图形
        /// </summary>
        [CommandMethod("ExportGroup")]
        public void ExportGroup()
        {
            // When initialization from BasicCommamd returns false, the command ends before any
            // prompt.
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                // The folder that holds the current drawing file is passed to
                // BlockTools.ExportGroup as its target folder.
                string folderPath = Path.GetDirectoryName(doc.Name);
                // Both entries must match, so only TEXT entities on
                // ConstantParameters.LayerSelectFilter can be picked.
                TypedValue[] values = new TypedValue[]{
                  new TypedValue((int)DxfCode.Start,"TEXT"),
                  new TypedValue((int)DxfCode.LayerName, ConstantParameters.LayerSelectFilter)
                };
                SelectionFilter filter = new SelectionFilter(values);
                PromptSelectionOptions opts1 = new PromptSelectionOptions();
                opts1.MessageForAdding = "请选择导出的分组名称";
                PromptSelectionResult res1 = ed.GetSelection(opts1, filter);
                if (res1.Status != PromptStatus.OK)
                    return;
                SelectionSet sSet = res1.Value;
                if (sSet == null)
                {
                    ed.WriteMessage("\n选择对象为空.");
                    return;
                }
                ObjectId[] ids = sSet.GetObjectIds();
                if (ids == null)
                {
                    ed.WriteMessage("\n选择对象为空.");
                    return;
                }
                // Reads and exports go through HostApplicationServices.WorkingDatabase, while the
                // folder comes from the active document.
                Database destdb = HostApplicationServices.WorkingDatabase;
                string exportGroup = "";
                int exportGroupCount = 0;
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in ids)
                    {
                        DBObject Dbobj = objTrans.GetObject(id, OpenMode.ForRead);
                        if (Dbobj is Autodesk.AutoCAD.DatabaseServices.DBText)
                        {
                            var text = Dbobj as Autodesk.AutoCAD.DatabaseServices.DBText;
                            // Each text's string and insertion position go to
                            // BlockTools.ExportGroup; only calls that return true are counted and
                            // listed.
                            if (BlockTools.ExportGroup(destdb, text.TextString, text.Position, folderPath))
                            {
                                // Names are joined with a trailing semicolon, so successful labels
                                // A and B produce A;B; and a count of 2.
                                exportGroup = exportGroup + text.TextString + ";";
                                exportGroupCount++;
                            }
                        }
                    }
                    objTrans.Commit();
                    // If no export succeeded, nothing is written to the command line.
                    if (exportGroupCount > 0)
                    {
                        ed.WriteMessage(string.Format("\n导出了{0}个分组图形，分别为：{1}", exportGroupCount, exportGroup));
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
    /// <summary>
    /// 创建组
    /// 
    /// </summary>
    [CommandMethod("CreateGroup")]
        public void CreateGroup()
        {
            // initialization is checked before PICKSTYLE is saved, so a refused command changes no
            // system variable.
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            // PICKSTYLE is saved and forced to 0 so picking one object does not pull in its whole
            // group; the saved value is set back on every way out.
            object obj = Application.GetSystemVariable("PICKSTYLE");
            Application.SetSystemVariable("PICKSTYLE", 0);
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    // The selection is taken inside the transaction. A cancel returns through the
                    // using and the finally, so nothing is committed and PICKSTYLE is still
                    // restored.
                    PromptSelectionResult res1 = ed.GetSelection();
                    if (res1.Status != PromptStatus.OK)
                        return;
                    SelectionSet sSet = res1.Value;
                    // An empty name, from cancel, error or a text with no characters, leaves the
                    // transaction uncommitted, so no group is created.
                    string groupName = GetDBTextValue("\n请选择创建组名字");
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The selected ids become the members of a group named after the picked
                        // text's value.
                        GroupTools.CreateGroup(destdb, groupName, sSet.GetObjectIds());
                        objTrans.Commit();
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
            finally
            {
                // Runs after success, a cancelled selection and a caught exception, restoring the
                // user's PICKSTYLE.
                Application.SetSystemVariable("PICKSTYLE", obj);
            }
        }
        /// <summary>
        /// 删除实体与组的一对多关系
        /// 
        /// </summary>
        public void RemoveEntityToGroupT(bool isMultiple=false)
        {
            // Shared by RemoveEntityToGroup and RemoveEntityToGroups; the entity selection is made
            // once, before the loop, and reused for every group name given.
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            object obj = Application.GetSystemVariable("PICKSTYLE");
            Application.SetSystemVariable("PICKSTYLE", 0);
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;         
                PromptSelectionResult res1 = ed.GetSelection();
                if (res1.Status != PromptStatus.OK)
                    return;
                SelectionSet sSet = res1.Value;
                // Each pass opens and commits its own transaction. With isMultiple true, groups
                // already handled stay changed even if a later pass throws. An empty name breaks
                // out, and with isMultiple false the body runs once.
                do
                {
                    using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                    {
                        string groupName = GetDBTextValue("\n请选择需要移除的组名文字");
                        if (!string.IsNullOrEmpty(groupName))
                        {
                            GroupTools.RemoveEntityToGroup(destdb, groupName, sSet.GetObjectIds());
                            objTrans.Commit();
                        }
                        else
                            break;
                    }
                } while (isMultiple);
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
            finally
            {
                Application.SetSystemVariable("PICKSTYLE", obj);
            }
        }
        /// <summary>
        /// 添加实体到组
        /// 
        /// </summary>
        public void AppendEntityToGroupT(bool isMultiple = false)
        {
            // Follows the same steps as RemoveEntityToGroupT, with GroupTools.AppendEntityToGroup
            // in place of the removal, and calls no initialization check first.
            object obj = Application.GetSystemVariable("PICKSTYLE");
            Application.SetSystemVariable("PICKSTYLE", 0);
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                PromptSelectionResult res1 = ed.GetSelection();
                if (res1.Status != PromptStatus.OK)
                    return;
                SelectionSet sSet = res1.Value;
                // One committed transaction per group name; the loop ends when the name prompt
                // returns empty or after one pass when isMultiple is false.
                do
                {
                    using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                    {
                        string groupName = GetDBTextValue("\n请选择需要添加到的组名文字");
                        if (!string.IsNullOrEmpty(groupName))
                        {
                            GroupTools.AppendEntityToGroup(destdb, groupName, sSet.GetObjectIds());
                            objTrans.Commit();
                        }
                        else
                            break;
                    }
                } while (isMultiple);
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
            finally
            {
                Application.SetSystemVariable("PICKSTYLE", obj);
            }
        }

        /// <summary>
        /// 解散组关系
        /// </summary>
        [CommandMethod("DecomposeGroup")]
        public void DecomposeGroup()
        {
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    string groupName = GetDBTextValue("\n请选择需解散的组名文字");
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // Members are detached before the group itself is removed. The ids come
                        // from GroupTools.GetGroups, and ?.ToArray() passes null when that call
                        // returns null.
                        GroupTools.RemoveEntityToGroup(destdb, groupName, GroupTools.GetGroups(destdb, groupName)?.ToArray());
                        GroupTools.RemoveGroup(destdb, groupName);
                        objTrans.Commit();
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// 获取选中单行文字的内容
        /// </summary>
        public string GetDBTextValue(string msg)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                // Only reads happen here and this transaction is never committed. When a calling
                // command already holds a transaction, this one starts nested inside it.
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    // Repeats until a single-line text is picked or the prompt ends with any other
                    // status. Picking another kind of entity swaps the prompt to a retry message
                    // and asks again.
                    while (true)
                    {
                        PromptEntityOptions options = new PromptEntityOptions("\n" + msg);
                        PromptEntityResult entity = ed.GetEntity(options);

                        if (entity.Status != PromptStatus.OK)
                            return "";
                        DBObject Dbobj = objTrans.GetObject(entity.ObjectId, OpenMode.ForRead);
                        if (Dbobj is DBText)
                        {
                            var text = Dbobj as DBText;
                            return text.TextString;
                        }
                        else
                            msg = "选择对象非单行文本，请重新选择";
                    }
                }
            }
            catch (System.Exception error)
            {
                // After an exception is written here, the method falls through and returns an
                // empty string, the same value a cancel gives.
                ed.WriteMessage("\n" + error.Message);
            }
            return "";
        }

        /// <summary>
        /// 选择组
        /// 
        /// </summary>
        [CommandMethod("SelectGroup")]
        public void SelectGroup()
        {
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    string groupName = GetDBTextValue("\n请选择需选择的组名文字");
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The group's ids become the pickfirst selection, so a following command
                        // that accepts it acts on the members. Nothing is written, so no commit is
                        // needed.
                        ed.SetImpliedSelection(GroupTools.GetGroups(destdb, groupName).ToArray());
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// 显示组成员
        /// 
        /// </summary>
        [CommandMethod("ShowGroup")]
        public void ShowGroup()
        {
            if (!initialization(System.Reflection.MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                Database destdb = HostApplicationServices.WorkingDatabase;
                using (Transaction objTrans = destdb.TransactionManager.StartTransaction())
                {
                    string groupName = GetDBTextValue("\n请选择需显示的组名文字");
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The members are passed as a list to EntWorks.ShowHighlightEntitys for
                        // display.
                        EntWorks.ShowHighlightEntitys(GroupTools.GetGroups(destdb, groupName).ToList());
                        objTrans.Commit();
                    }
                }
            }
            catch (System.Exception error)
            {
                ed.WriteMessage("\n" + error.Message);
            }
        }
        /// <summary>
        /// 删除实体与组的一对多关系
        /// 
        /// </summary>
        [CommandMethod("RemoveEntityToGroups")]
        public void RemoveEntityToGroups()
        {
            // Plural form: after one selection, keeps asking for group names until the name prompt
            // returns empty.
            RemoveEntityToGroupT(true);
        }
        /// <summary>
        /// 删除实体与组的一对多关系
        /// 
        /// </summary>
        [CommandMethod("RemoveEntityToGroup")]
        public void RemoveEntityToGroup()
        {
            // Singular form: one selection, removed from one group.
            RemoveEntityToGroupT(false);
        }

        /// <summary>
        /// 添加实体到组
        /// 
        /// </summary>
        [CommandMethod("AppendEntityToGroups")]
        public void AppendEntityToGroups()
        {
            // Plural form: after one selection, keeps adding it to further groups until the name
            // prompt returns empty.
            AppendEntityToGroupT(true);
        }
        /// <summary>
        /// 添加实体到组
        /// 
        /// </summary>
        [CommandMethod("AppendEntityToGroup")]
        public void AppendEntityToGroup()
        {
            // Singular form: one selection, added to one group.
            AppendEntityToGroupT(false);
        }
    }
}
