/*
 * Registers AutoCAD commands that edit single-line (DBText) and multiline (MText) text. They wrap
 * or strip bracket characters, copy one text's content and properties onto others, apply integer
 * arithmetic and threshold filters to numeric labels, search text and draw marker lines to
 * matches, rotate text to a picked line, place running numbers, align and space text, and merge
 * several texts into one MText. Most commands share one path: a gate call to the base class, a
 * selection filtered to TEXT and MTEXT, then one transaction that opens each id, casts it to
 * DBText or MText, changes it and commits once at the end. Exceptions are caught per command and
 * written to the command line, so a failure before Commit leaves that transaction's changes
 * unapplied. The arithmetic operator, row spacing and column spacing are kept in instance fields
 * between runs.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using SYNEVAN.AddInCAD.Tools;
using JALRINOR.AddInCAD.Basic;
using SYNEVAN.AddInCAD.Tools.NewTools;
using System.Reflection;

namespace JALRINOR.AddInCAD.General
{
    /// <summary>
    /// Derives from BasicCommamd, whose initialization(name) gates most commands here: each gated
    /// command passes the name of the method making the call and returns without doing anything
    /// when it yields false. The command methods are instance methods, so the three fields below
    /// keep their values between runs on the same instance.
    /// </summary>
    public class TextCommands : BasicCommamd
    {
        /// <summary>
        /// Operator keyword last chosen in WZJS and offered as the prompt default: Q adds, W
        /// subtracts, E multiplies and R divides, matching the switch in
        /// Calculation(int,int,string).
        /// </summary>
        string _Ckey = "Q";
        /// <summary>
        /// Column step last used by TextColumnWidth; it is shown in the prompt and reused when the
        /// reply is neither OK nor Cancel.
        /// </summary>
        int TColumnWidth = 10;
        /// <summary>
        /// Row step last used by TextRowSpacing, kept the same way as TColumnWidth.
        /// </summary>
        int TRowSpacing = 10;

        [CommandMethod("GetKeywordFromUser")]
        public static void GetKeywordFromUser()
        {
            // This static command runs the same gate as the instance commands before doing
            // anything else.
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Point3d pt1 = new Point3d(0, 0, 0);
            System.Drawing.Point screenPoint = default(System.Drawing.Point);
            // Fills screenPoint by reference from the world point pt1 at the origin; the screen
            // capture below starts at that pixel.
            CalculationTools.acedCoordFromWorldToPixel(2, pt1, ref screenPoint);
            using (Bitmap bitmap = new System.Drawing.Bitmap(200, 200))
            using (Graphics g1 = Graphics.FromImage(bitmap))
            {
                // Copies the 200 by 200 screen area whose top-left corner is screenPoint into the
                // bitmap's top-left corner; the using blocks dispose the Graphics and Bitmap
                // before the keyword prompt starts.
                g1.CopyFromScreen(screenPoint.X, screenPoint.Y, 0, 0, new System.Drawing.Size(200, 200));
                // The capture is written under a fixed path and file name, replacing any file
                // already there.
                bitmap.Save("D:/222.jpg");
            }
            Document doc = Application.DocumentManager.MdiActiveDocument;
            PromptKeywordOptions keywordOptions = new PromptKeywordOptions("");
            keywordOptions.Message = "\nEnter an option ";
            keywordOptions.Keywords.Add("Line");
            keywordOptions.Keywords.Add("Circle");
            keywordOptions.Keywords.Add("Arc");
            // With AllowNone false a bare Enter is not accepted, so the user must give one of the
            // three keywords or cancel.
            keywordOptions.AllowNone = false;
            PromptResult res = doc.Editor.GetKeywords(keywordOptions);
            // The alert shows whatever StringResult holds, whatever the prompt status.
            Application.ShowAlertDialog("Entered keyword: " + res.StringResult);
        }

        #region 为文字前增加符合 或后
        /// <summary>
        /// 在前缀上添加文本
        /// </summary>
        [CommandMethod("TEXTQZ")]
        public void TextPrefix()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // GetString with only a message does not accept spaces, so the prefix ends at the
                // first space; an OK reply with an empty string still runs and adds nothing.
                PromptResult pox = editor.GetString("\n请输入要添加的前缀");
                if (pox.Status == PromptStatus.OK)
                {
                    // Only the prefix is passed; the suffix parameter defaults to an empty string,
                    // so only the start of each text changes.
                    TextPrefixSuffix(pox.StringResult);
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// 在后缀缀上添加文本
        /// </summary>
        [CommandMethod("TEXTHZ")]
        public void TextSuffix()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                PromptResult pox = editor.GetString("\n请输入要添加的后缀");
                if (pox.Status == PromptStatus.OK)
                {
                    // An empty prefix and the entered text as suffix, so only the end of each text
                    // changes.
                    TextPrefixSuffix("", pox.StringResult);
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// The six bracket commands pass a fixed opening and closing pair to TextPrefixSuffix;
        /// UsePickSet lets objects selected before the command is started feed its GetSelection
        /// call.
        /// </summary>
        [CommandMethod("TEXTXK", CommandFlags.UsePickSet)]
        public void TEXTXK()
        {
            // KHRemove strips one leading and one trailing character from its bracket set, and
            // every pair used by these six commands is in that set, so KHRemove reverses the
            // wrapping on DBText.
            TextPrefixSuffix("(", ")");
        }

        [CommandMethod("TEXTXKZ", CommandFlags.UsePickSet)]
        public void TEXTXKZ()
        {
            TextPrefixSuffix("（", "）");
        }

        [CommandMethod("TEXTZK", CommandFlags.UsePickSet)]
        public void TEXTZK()
        {
            TextPrefixSuffix("[", "]");
        }

        [CommandMethod("TEXTZKZ", CommandFlags.UsePickSet)]
        public void TEXTZKZ()
        {
            TextPrefixSuffix("【", "】");
        }

        [CommandMethod("TEXTJK", CommandFlags.UsePickSet)]
        public void TEXTJK()
        {
            TextPrefixSuffix("<", ">");
        }

        [CommandMethod("TEXTJKZ", CommandFlags.UsePickSet)]
        public void TEXTJKZ()
        {
            TextPrefixSuffix("《", "》");
        }

        /// <summary>
        /// Shared worker for the prefix, suffix and bracket commands: asks for TEXT and MTEXT
        /// objects and rewrites each one as prefix + current text + suffix inside a single
        /// transaction.
        /// </summary>
        public void TextPrefixSuffix(string prefix, string suffix = "")
        {
            // The gate receives this method's own name, TextPrefixSuffix, rather than the name of
            // the calling command, so all eight callers share one check.
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                // The <or and or> operator pair makes the filter accept an entity whose type (DXF
                // group 0) is TEXT or MTEXT; without those brackets both type entries would have
                // to match at once.
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                optn.MessageForAdding = "请选择需要添加前后缀的文本对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                // Guards the GetObjectIds call below against a null selection set.
                if (ssget == null)
                {
                    editor.WriteMessage("\n选择对象为空.");
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();
                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in ids)
                    {
                        // Opened for write because the string is changed in place; the changes are
                        // kept only if the loop finishes and Commit runs.
                        Autodesk.AutoCAD.DatabaseServices.DBObject obj = tran.GetObject(id, OpenMode.ForWrite);
                        DBText text = obj as DBText;
                        // The filter already limits the set to TEXT and MTEXT, so these casts
                        // mainly route each object to the property that holds its string:
                        // TextString for DBText, Contents for MText.
                        if (text == null)
                        {
                            MText mtext = obj as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                // Contents is the raw MText string including formatting codes, so
                                // the prefix lands before any leading code and the suffix after
                                // any trailing one.
                                mtext.Contents = prefix + mtext.Contents + suffix;
                                continue;
                            }
                        }
                        text.TextString = prefix + text.TextString + suffix;
                    }
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// 移除文字前后的符合
        /// </summary>
        [CommandMethod("KHRemove", CommandFlags.UsePickSet)]
        public void KHRemove()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                // Same filtered selection as TextPrefixSuffix, but this command calls no gate
                // before prompting.
                optn.MessageForAdding = "请选择需要移除括号的文本对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                if (ssget == null)
                {
                    editor.WriteMessage("\n选择对象为空.");
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();
                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in ids)
                    {
                        Autodesk.AutoCAD.DatabaseServices.DBObject obj = tran.GetObject(id, OpenMode.ForWrite);
                        DBText text = obj as DBText;
                        if (text == null)
                        {
                            MText mtext = obj as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                // Each string goes through KHRemove(string); for MText it is the
                                // raw Contents, so when a formatting code rather than a bracket
                                // sits at index 0, nothing is stripped from that end.
                                mtext.Contents = KHRemove(mtext.Contents);
                                continue;
                            }
                        }
                        text.TextString = KHRemove(text.TextString);
                    }
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// 移除前后的符号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string KHRemove(string value)
        {
            // Null or empty input is returned unchanged, which also keeps the value[0] test from
            // reading past the end.
            if (string.IsNullOrEmpty(value)) return value;
            //移除字首的符号  ( （ 【 | [ ...
            if (value[0] == '(' || value[0] == '[' || value[0] == '<' || value[0] == '{' || value[0] == '【' || value[0] == '《' || value[0] == '（' || value[0] == '（')
            {
                // One leading character is dropped when it is any opening bracket in the set:
                // round, square, angle or curly, or one of the full-width forms. Only one is
                // removed, so "((A))" becomes "(A))" at this step.
                value = value.Remove(0, 1);
            }
            //移除字尾的符号  ) ） 】 ] |
            int item = value.Length - 1;
            // item is computed after the leading removal, and requiring item > 0 leaves a
            // one-character remainder alone. Traces: "(A)" gives "A)" then "A"; "()" gives ")" and
            // stays ")"; "(" gives "" and stays ""; the ends are checked independently, so "[A)"
            // also becomes "A".
            if (item > 0)
            {
                if (value[item] == ')' || value[item] == ']' || value[item] == '>' || value[item] == '}' || value[item] == '】' || value[item] == '》' || value[item] == '）' || value[item] == '）')
                {
                    value = value.Remove(item, 1);
                }
            }
            // The result has at most one character removed from each end; the text between is
            // returned as it was.
            return value;
        }
        #endregion

        #region 刷新文字 整个 属性  内容
        /// <summary>
        /// TextBrushAll
        /// </summary>
        [CommandMethod("TextBrushAll")]
        public void TextBrushAll()
        {
            // The gate is checked before any prompt, so a false result ends the command silently.
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // GetText loops until a DBText or MText is picked and returns null on cancel, in
                // which case no target selection is asked for.
                Entity entity = GetText("请选择文本源对象");
                if (entity != null)
                {
                    //创建一个数组，在里面存放所选中的文字格式
                    TypedValue[] filValue = new TypedValue[4];
                    ////文字对象
                    filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                    filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                    filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                    filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                    //过滤：只文字对象
                    SelectionFilter filter = new SelectionFilter(filValue);
                    PromptSelectionOptions optn = new PromptSelectionOptions();
                    optn.MessageForAdding = "请选择被刷的文本对象";
                    //框选对象，放进数组中
                    PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                    //判断是否成功选择
                    if (entsPmt.Status != PromptStatus.OK) return;
                    //存储选择到的实体
                    var ssget = entsPmt.Value;
                    if (ssget == null)
                    {
                        editor.WriteMessage("\n选择对象为空.");
                        return;
                    }
                    ObjectId[] ids = ssget.GetObjectIds();
                    //开启事务处理
                    using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                    {
                        // GetText's transaction has ended, so the source is opened again in this one.
                        entity = tran.GetObject(entity.Id, OpenMode.ForRead) as Entity;
                        // Each target first takes the source's layer and color index, then the
                        // content and formatting that the source and target types can share.
                        foreach (ObjectId id in ids)
                        {
                            Autodesk.AutoCAD.DatabaseServices.DBObject obj = tran.GetObject(id, OpenMode.ForWrite);
                            DBText text = obj as DBText;
                            if (text == null)
                            {
                                MText mtext = obj as MText;
                                if (mtext == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    // MText target: layer and color are copied before the source
                                    // type is checked.
                                    mtext.LayerId = entity.LayerId;
                                    mtext.ColorIndex = entity.ColorIndex;
                                    MText mtext2 = entity as MText;
                                    if (mtext2 == null)
                                    {
                                        DBText text3 = entity as DBText;
                                        if (text3 == null)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            // DBText source onto an MText target: only the string,
                                            // rotation, height and text style carry over; the
                                            // plain DBText string becomes the whole MText
                                            // contents.
                                            mtext.Contents = text3.TextString;
                                            mtext.Rotation = text3.Rotation;
                                            mtext.Height = text3.Height;
                                            mtext.TextStyleId = text3.TextStyleId;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // MText source onto an MText target: contents with
                                        // formatting codes, rotation, width, column settings, text
                                        // style, line spacing and background scale are copied.
                                        mtext.Contents = mtext2.Contents;
                                        mtext.Rotation = mtext2.Rotation;
                                        mtext.Width = mtext2.Width;
                                        mtext.ColumnCount = mtext2.ColumnCount;
                                        mtext.ColumnGutterWidth = mtext2.ColumnGutterWidth;
                                        mtext.ColumnCount = mtext2.ColumnCount;
                                        mtext.TextStyleId = mtext2.TextStyleId;
                                        mtext.LineSpaceDistance = mtext2.LineSpaceDistance;
                                        mtext.ColumnWidth = mtext2.ColumnWidth;
                                        mtext.LineSpacingStyle = mtext2.LineSpacingStyle;
                                        mtext.BackgroundScaleFactor = mtext2.BackgroundScaleFactor;
                                        mtext.LineSpaceDistance = mtext2.LineSpaceDistance;
                                        continue;
                                    }
                                }

                            }
                            // DBText target: the same layer and color copy as for MText.
                            text.LayerId = entity.LayerId;
                            text.ColorIndex = entity.ColorIndex;
                            DBText text2=entity as DBText ;
                            if (text2 == null)
                            {
                                MText mtext2 = entity as MText;
                                if (mtext2 == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    // MText source onto a DBText target: Contents is copied as
                                    // stored, formatting codes included, along with rotation,
                                    // style and height.
                                    text.TextString = mtext2.Contents;
                                    text.Rotation = mtext2.Rotation;
                                    text.TextStyleId= mtext2.TextStyleId ;
                                    text.Height = mtext2.Height;
                                    continue;
                                }
                            }
                            else
                            {
                                // DBText source onto a DBText target: the vertical and horizontal
                                // modes are set first, and Justify is copied last, so the final
                                // justification is the source's.
                                text.TextString = text2.TextString;
                                text.Rotation = text2.Rotation;
                                text.Height = text2.Height;
                                text.WidthFactor = text2.WidthFactor;
                                text.VerticalMode = text2.VerticalMode;
                                text.HorizontalMode = text2.HorizontalMode;
                                text.TextStyleId = text2.TextStyleId;
                                text.Justify = text2.Justify;
                                continue;
                            }
                        }
                        // A single Commit applies every target's changes together; an exception
                        // earlier in the loop leaves all targets as they were.
                        tran.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// Copies only the string of one picked text into every selected text; the position, layer
        /// and formatting of the targets stay as they were.
        /// </summary>
        [CommandMethod("TextBrushValue")]
        public void TextBrushValue()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // GetTextValue returns "" on cancel or error, and together with the whitespace
                // test below, a blank source text also ends the command before any selection is
                // made.
                string str = GetTextValue("请选择文本源对象");

                if (!string.IsNullOrWhiteSpace(str))
                {
                    //创建一个数组，在里面存放所选中的文字格式
                    TypedValue[] filValue = new TypedValue[4];
                    ////文字对象
                    filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                    filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                    filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                    filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                    //过滤：只文字对象
                    SelectionFilter filter = new SelectionFilter(filValue);
                    PromptSelectionOptions optn = new PromptSelectionOptions();
                    optn.MessageForAdding = "请选择被刷的文本对象";
                    //框选对象，放进数组中
                    PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                    //判断是否成功选择
                    if (entsPmt.Status != PromptStatus.OK) return;
                    //存储选择到的实体
                    var ssget = entsPmt.Value;
                    if (ssget == null)
                    {
                        editor.WriteMessage("\n选择对象为空.");
                        return;
                    }
                    ObjectId[] ids = ssget.GetObjectIds();
                    //开启事务处理
                    using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in ids)
                        {
                            Autodesk.AutoCAD.DatabaseServices.DBObject obj = tran.GetObject(id, OpenMode.ForWrite);
                            DBText text = obj as DBText;
                            if (text == null)
                            {
                                MText mtext = obj as MText;
                                if (mtext == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    // For an MText source the string is its Contents with
                                    // formatting codes, and that same string is written into both
                                    // kinds of target.
                                    mtext.Contents = str;
                                    continue;
                                }

                            }
                            text.TextString = str;
                        }
                        tran.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// Prompts for a single entity until a DBText or MText is picked and returns its TextString
        /// or Contents; returns "" when the prompt is not OK or an exception is reported.
        /// </summary>
        public string GetTextValue(string msg)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                Database database = HostApplicationServices.WorkingDatabase;
                // The transaction only opens the picked object for read and is disposed without
                // Commit, which discards nothing because nothing is changed.
                using (Transaction trans = database.TransactionManager.StartTransaction())
                {
                    while (true)
                    {
                        PromptEntityResult ent = editor.GetEntity("\n" + msg);
                        // Any non-OK status, Esc included, leaves the loop with an empty string.
                        if (ent.Status != PromptStatus.OK) return "";
                        DBObject entity = trans.GetObject(ent.ObjectId, OpenMode.ForRead);
                        if (entity is DBText)
                        {
                            return (entity as DBText).TextString;
                        }
                        else if (entity is MText)
                        {
                            return (entity as MText).Contents;
                        }
                        // A pick that is not text keeps the loop going with a different prompt
                        // message.
                        msg = "选择对象非单行文本，请重新选择";
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Same pick loop as GetTextValue, but it returns the entity itself, or null on cancel or
        /// error. The object was opened in a transaction that is disposed on return, so callers use
        /// its Id to open it again in their own transaction, as TextBrushAll does.
        /// </summary>
        public Entity GetText(string msg)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                Database database = HostApplicationServices.WorkingDatabase;
                using (Transaction trans = database.TransactionManager.StartTransaction())
                {
                    while (true)
                    {
                        PromptEntityResult ent = editor.GetEntity("\n" + msg);
                        if (ent.Status != PromptStatus.OK) return null;
                        DBObject entity = trans.GetObject(ent.ObjectId, OpenMode.ForRead);
                        if (entity is DBText)
                        {
                            return entity as DBText;
                        }
                        else if (entity is MText)
                        {
                            return entity as MText;
                        }
                        msg = "选择对象非单行文本，请重新选择";
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
            return null;
        }
        #endregion

        #region 计算Text值   筛选 Text值
        /// <summary>
        /// 计算Text值
        /// </summary>
        [CommandMethod("WZJS")]
        public void Calculation()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                #region 取整数值使用
                // The prompt accepts either an integer or one of the keywords Q, W, E and R; the
                // operator stored in _Ckey is shown in angle brackets and set as the default
                // keyword.
                PromptIntegerOptions prIntOp = new PromptIntegerOptions("\n请输入计算的数值或者选择计算方式[加(Q)/减(W)/乘(E)/除(R)]<" + _Ckey + ">");
                prIntOp.Keywords.Add("Q");
                prIntOp.Keywords.Add("W");
                prIntOp.Keywords.Add("E");
                prIntOp.Keywords.Add("R");
                prIntOp.Keywords.Default = _Ckey;
                prIntOp.AppendKeywordsToMessage = false; //是否添加关键词到提示消息,默认false 
                PromptIntegerResult prIntRes = editor.GetInteger(prIntOp);

                // A keyword reply stores the new operator in the field, rebuilds the message so
                // the shown default matches, and prompts again. An integer reply runs the
                // calculation once and leaves the loop. Any other status, such as cancel, leaves
                // without changing anything.
                while (true)
                {
                    if (prIntRes.Status == PromptStatus.Keyword)  //如果是关键词则重新输入
                    {
                        _Ckey = prIntRes.StringResult;
                        prIntOp.Keywords.Default = _Ckey;
                        prIntOp.Message= "\n请输入计算的数值或者选择计算方式[加(Q)/减(W)/乘(E)/除(R)]<" + _Ckey + ">";
                        prIntRes = editor.GetInteger(prIntOp);
                    }
                    else if (prIntRes.Status == PromptStatus.OK)   //成功输入
                    {
                        #region 框选文本  或者点选文本
                        // SelectTool.SelectMBTexts supplies the ids to change; a null result skips
                        // the transaction entirely.
                        ObjectId[] ids = SelectTool.SelectMBTexts(editor);
                        {
                            if (ids != null)
                            {
                                //开启事务处理
                                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                                {
                                    foreach (ObjectId id in ids)
                                    {
                                        Entity dBObject = (tran.GetObject(id, OpenMode.ForWrite) as Entity);
                                        // The int.MaxValue start value is replaced by TryParse,
                                        // which sets value to 0 when parsing fails.
                                        int value = int.MaxValue;
                                        DBText dBText = dBObject as DBText;
                                        if (dBText == null)
                                        {
                                            MText mText = dBObject as MText;
                                            if (mText == null)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                // Only text that parses wholly as an integer
                                                // (optional sign and surrounding white space
                                                // allowed) is changed; "12.5", "12m" or MText whose
                                                // Contents carries formatting codes is left alone.
                                                if (int.TryParse(mText.Contents, out value))
                                                {
                                                    // Example with operator W and entered value 5: a
                                                    // label "12" becomes "7"; with R and 5 it becomes
                                                    // "2", because the division truncates.
                                                    mText.Contents = Calculation(value, prIntRes.Value, _Ckey).ToString();
                                                }
                                            }
                                            continue;
                                        }
                                        if (int.TryParse(dBText.TextString, out value))
                                        {
                                            dBText.TextString = Calculation(value, prIntRes.Value, _Ckey).ToString();
                                        }
                                    }
                                    tran.Commit();
                                }
                            }
                        }
                        #endregion
                        // The loop ends after one calculation, so each run applies exactly one
                        // operator to one operand.
                        break;
                    }
                    else
                    {
                        break;
                    }

                }
                #endregion
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// Applies the operator letter to the parsed text value (txt) and the entered operand
        /// (value), returning the new number to write back.
        /// </summary>
        public int Calculation(int txt, int value, string Key)
        {
            switch (Key)
            {
                case "Q":
                    return txt + value;
                case "W":
                    return txt - value;
                case "E":
                    return txt * value;
                case "R":
                    // With a zero divisor the operand is returned, so the text becomes "0" and no
                    // division takes place.
                    if (value == 0) { return value; }
                    // Integer division truncates toward zero: 7 / 2 gives 3 and -7 / 2 gives -3.
                    return txt / value;
                default:
                    // An unrecognised key replaces the text with the operand itself.
                    return value;
            }
        }

        [CommandMethod("WZMin", CommandFlags.UsePickSet)]
        public void FilterMinNumbers()
        {
            // Asks for a threshold and passes it to FilterNumbers with isMax true and isErase
            // false: texts whose integer value is below the threshold are erased and the rest get
            // color index 8. With threshold 10, "5" is erased while "10" and "20" are recolored.
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                #region 取整数
                PromptIntegerOptions prIntOp = new PromptIntegerOptions("\n请输入过滤的文字最小数值");
                PromptIntegerResult prIntRes = editor.GetInteger(prIntOp);
                if (prIntRes.Status == PromptStatus.OK)  //成功输入
                {
                    ObjectId[] ids = SelectTool.SelectMBTexts(editor);
                    {
                        if (ids != null)
                        {
                            FilterNumbers(ids, prIntRes.Value, true, false);
                        }
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        [CommandMethod("WZMax", CommandFlags.UsePickSet)]
        public void FilterMaxNumbers()
        {
            // Same path with isErase true, which swaps the outcome: with threshold 10, "5" gets
            // color index 8 while "10" and "20" are erased. A value equal to the threshold always
            // falls on the at-or-above side.
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                #region 取整数
                PromptIntegerOptions prIntOp = new PromptIntegerOptions("\n请输入过滤的文字最大数值");
                PromptIntegerResult prIntRes = editor.GetInteger(prIntOp);
                if (prIntRes.Status == PromptStatus.OK)  //成功输入
                {
                    ObjectId[] ids = SelectTool.SelectMBTexts(editor);
                    {
                        if (ids != null)
                        {
                            FilterNumbers(ids, prIntRes.Value, true, true);
                        }
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens each id for write, parses its integer text, and then erases it or sets its color
        /// index to 8 depending on which side of Numbers it falls. Values below Numbers are erased
        /// when isErase is false and recolored when it is true; values at or above Numbers get the
        /// opposite treatment. With isMax false neither branch acts, though the transaction still
        /// commits.
        /// </summary>
        public void FilterNumbers(ObjectId[] objectIds, int Numbers, bool isMax = true, bool isErase = true)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            //开启事务处理
            using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in objectIds)
                {
                    Entity dBObject = (tran.GetObject(id, OpenMode.ForWrite) as Entity);
                    int value = int.MaxValue;
                    DBText dBText = dBObject as DBText;
                    if (dBText == null)
                    {
                        MText mText = dBObject as MText;
                        if (mText == null)
                        {
                            continue;
                        }
                        // A label whose text does not parse as an integer is skipped.
                        if (!int.TryParse(mText.Contents, out value)) continue;
                    }
                    else
                    {
                        if (!int.TryParse(dBText.TextString, out value)) continue;
                    }
                    // A text reading exactly 2147483647 matches the start value and is skipped as
                    // well.
                    if (value == int.MaxValue)
                    {
                        continue;
                    }
                    if (value < Numbers)
                    {
                        if (isMax)
                        {
                            if (isErase == false)
                            {
                                dBObject.Erase();
                            }
                            else
                            {
                                dBObject.ColorIndex = 8;
                            }
                        }
                    }
                    else
                    {
                        if (isMax)
                        {
                            if (isErase == true)
                            {
                                dBObject.Erase();
                            }
                            else
                            {
                                dBObject.ColorIndex = 8;
                            }
                        }
                    }
                }
                // Erasures and color changes from the whole set are applied together at Commit.
                tran.Commit();
            }
        }
        #endregion

        #region 将文字与另一文字对齐
        /// <summary>
        /// 包含文本有没有横线
        /// </summary>
        [CommandMethod("FindTextInclude", CommandFlags.UsePickSet)]
        public void FindTextInclude()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // Lines left by an earlier search on the ConstantParameters.LayerFindLine layer
                // are erased first, so each run shows only its own markers; this happens even if
                // the text prompt is then cancelled.
                ObjectId[] ids = SelectTool.GetEnts(editor, ConstantParameters.LayerFindLine);
                if (ids != null)
                {
                    EntTools.Erase(ids);
                }
                PromptResult pox = editor.GetString("\n请需要包含的文字");
                if (pox.Status == PromptStatus.OK)
                {
                    ObjectId[] ids2 = SelectTool.GetMBTextEnts(editor);
                    if (ids2 != null)
                    {
                        // The search string is upper-cased here and IncludeText upper-cases each
                        // text, so the match ignores case; isEqual false selects substring
                        // matching and isLine true draws a line to each hit.
                        IncludeText(ids2, pox.StringResult.ToUpper(), false,true,false,true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// 查找文本有没有横线
        /// </summary>
        [CommandMethod("FindText", CommandFlags.UsePickSet)]
        public void FindText()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                ObjectId[] ids = SelectTool.GetEnts(editor, ConstantParameters.LayerFindLine);
                if (ids != null)
                {
                    EntTools.Erase(ids);
                }
                PromptResult pox = editor.GetString("\n请输入需要查找的文字");
                if (pox.Status == PromptStatus.OK)
                {
                    ObjectId[] ids2 = SelectTool.GetMBTextEnts(editor);
                    if (ids2 != null)
                    {
                        // isEqual true requires the whole text, trimmed and upper-cased, to equal
                        // the search string; a line is drawn to each exact match.
                        IncludeText(ids2, pox.StringResult.ToUpper(),true,true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }



        [CommandMethod("FindText2")]
        public void FindText2()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // Ensures the marker layer exists and takes the upper corner of the drawing
                // extents as the start point of every marker line; both happen before older
                // markers are erased.
                var layerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, ConstantParameters.LayerFindLine, 4, false);
                var maxPoint = EntTools.GetAllEntsExtent(doc.Database).MaxPoint;
                #region//

                ObjectId[] ids = SelectTool.GetEnts(editor, ConstantParameters.LayerFindLine);
                if (ids != null)
                {
                    EntTools.Erase(ids);
                }
                PromptResult pox = editor.GetString("\n请输入需要查找的文字");
                if (pox.Status == PromptStatus.OK)
                {
                    Database database = HostApplicationServices.WorkingDatabase;
                    using (Transaction trans = database.TransactionManager.StartTransaction())
                    {
                        ObjectId ModelSpaceId = SymbolUtilityServices.GetBlockModelSpaceId(database);
                        // The candidates are not picked by the user: FindMBTextEnts is given the
                        // model space id, the upper-cased search string and false, and returns the
                        // points the lines are drawn to.
                        Point3dCollection point3Ds = BlocksInSelectEntTools.FindMBTextEnts(trans, ModelSpaceId, pox.StringResult.ToUpper(), false);

                        foreach (Point3d item in point3Ds)
                        {
                            // Each line runs from the extents corner to one returned point and is
                            // placed on the marker layer so that the next search can find and
                            // erase it.
                            Line line = new Line(maxPoint, item);
                            line.LayerId = layerId;
                            //添加到模型空间
                            BasicsTools.AddToModelSpace(doc.Database, line);
                        }
                        // The transaction wraps the search; each line is added through
                        // BasicsTools.AddToModelSpace.
                        trans.Commit();
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        [CommandMethod("FindTextInclude2")]
        public void FindTextInclude2()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                var layerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, ConstantParameters.LayerFindLine, 4, false);
                var maxPoint = EntTools.GetAllEntsExtent(doc.Database).MaxPoint;
                #region//

                ObjectId[] ids = SelectTool.GetEnts(editor, ConstantParameters.LayerFindLine);
                if (ids != null)
                {
                    EntTools.Erase(ids);
                }
                PromptResult pox = editor.GetString("\n请需要包含的文字");
                if (pox.Status == PromptStatus.OK)
                {
                    Database database = HostApplicationServices.WorkingDatabase;
                    using (Transaction trans = database.TransactionManager.StartTransaction())
                    {
                        ObjectId ModelSpaceId = SymbolUtilityServices.GetBlockModelSpaceId(database);
                        // Same flow as FindText2, except that the last argument passed to
                        // FindMBTextEnts is true.
                        Point3dCollection point3Ds = BlocksInSelectEntTools.FindMBTextEnts(trans, ModelSpaceId, pox.StringResult.ToUpper(),true);

                        foreach (Point3d item in point3Ds)
                        {
                            Line line = new Line(maxPoint, item);
                            line.LayerId = layerId;
                            //添加到模型空间
                            BasicsTools.AddToModelSpace(doc.Database, line);
                        }
                        trans.Commit();
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        /// <summary>
        /// Tests each selected text against value and, for each match, either draws a line from the
        /// upper corner of the drawing extents to its insertion point or highlights it. value is
        /// expected in upper case; the text side is upper-cased here. With isLine true a match gets
        /// a line and is never highlighted; highlighting needs isLine false and isHighlight true.
        /// </summary>
        public void IncludeText(ObjectId[] objectIds, string value,bool isEqual=true,bool isLine=false,bool isHighlight=false,bool isSel=true)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                var layerId = SYNEVAN.AddInCAD.Tools.LayerTools.AddLayer(doc.Database, ConstantParameters.LayerFindLine, 4, false);
                // maxPoint is read once, before any line is added, so all lines from one run share
                // the same start.
                var maxPoint = EntTools.GetAllEntsExtent(doc.Database).MaxPoint;
                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in objectIds)
                    {
                        bool isEqualMatch = false;
                        bool isIncludeMatch = false;
                        Point3d textPoint = Point3d.Origin;
                        Entity dBObject = (tran.GetObject(id, OpenMode.ForWrite) as Entity);
                        DBText dBText = dBObject as DBText;
                        if (dBText == null)
                        {
                            MText mText = dBObject as MText;
                            if (mText == null)
                            {
                                continue;
                            }
                            else
                            {
                                // For MText the test runs on Contents, so formatting codes count
                                // as characters: a substring search can hit them, and an exact
                                // match fails when codes are present.
                                isIncludeMatch = mText.Contents.ToUpper().Contains(value);
                                isEqualMatch = mText.Contents.Trim().ToUpper() == value;
                                // Location for MText and Position for DBText give the point each
                                // marker line ends at.
                                textPoint = mText.Location;
                            }
                        }
                        else
                        {
                            isIncludeMatch = dBText.TextString.ToUpper().Contains(value);
                            isEqualMatch = dBText.TextString.Trim().ToUpper() == value;
                            textPoint = dBText.Position;
                        }
                        // Both match results are computed for every text; isEqual only chooses
                        // which one decides.
                        if ((isEqual && isEqualMatch) || (isEqual == false && isIncludeMatch))
                        {
                            if (isLine)
                            {
                                Line line = new Line(maxPoint, textPoint);
                                line.LayerId = layerId;
                                //添加到模型空间
                                BasicsTools.AddToModelSpace(doc.Database, line);
                            }
                            else if (isHighlight)
                            {
                                // Highlight changes only the on-screen display; nothing is stored
                                // in the drawing by it.
                                dBObject.Highlight();
                            }
                        }
                    }
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        #endregion

        #region 文字跟随
        /// <summary>
        /// 文本跟随(直线跟随)
        /// </summary>
        [CommandMethod("TextFollow",CommandFlags.UsePickSet)]
        public void TextFollow()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                optn.MessageForAdding = "请选择需要跟随直线的文本对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                if (ssget == null)
                {
                    optn.MessageForAdding = "未选中文本对象，请重新选择需要跟随直线的文本对象";
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();
                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    // Text is selected first, then the reference line is picked inside the same
                    // transaction; cancelling the line prompt returns from within the using block,
                    // so the transaction is disposed without Commit and no text is rotated.
                    double angle = 0;   //直线的角度 

                    #region 获取直线
                    string msg2 = "\n请选择需要跟随的直线";
                    while (true)
                    {
                        PromptEntityResult ent = editor.GetEntity(msg2);
                        if (ent.Status != PromptStatus.OK)
                        {
                            return;
                        }
                        DBObject entity = tran.GetObject(ent.ObjectId, OpenMode.ForRead);
                        if (entity is Line)
                        {
                            Line line = entity as Line;
                            // Line.Angle is the line's direction in radians from the X axis, from
                            // 0 up to just below 2π; a line drawn right to left gives about π, so
                            // text set to it turns upside down.
                            angle = line.Angle;
                            break;
                        }
                        else
                        {
                            msg2 = "\n选择对象非直线，请重新选择";
                        }
                    } 
                    #endregion

                    foreach (ObjectId id in ids)
                    {
                        Autodesk.AutoCAD.DatabaseServices.DBObject obj = tran.GetObject(id, OpenMode.ForWrite);
                        DBText text = obj as DBText;
                        if (text == null)
                        {
                            MText mtext = obj as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                // Only Rotation changes; the insertion point stays where it was,
                                // so each text turns about its own insertion point.
                                mtext.Rotation = angle;
                                continue;
                            }
                        }
                        text.Rotation = angle;
                    }
                    tran.Commit();
                }   
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        #endregion

        #region 快速编号
        [CommandMethod("QuickNumbering")]
        public void QuickNumbering()
        {
            if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // Asks for a start number, then places one new single-line text at each picked
                // point, counting up by one; any non-OK point prompt, such as Enter or Esc, ends
                // the loop. Starting at 5 and picking three points gives 5, 6 and 7.
                PromptIntegerOptions prIntOp = new PromptIntegerOptions("\n请输入起始编号");
                PromptIntegerResult prIntRes = editor.GetInteger(prIntOp);
                if (prIntRes.Status == PromptStatus.OK)  //成功输入
                {
                    int num = prIntRes.Value;   //起始编号

                    while (true)
                    {
                        PromptPointResult pr2 = editor.GetPoint("\n请输入编号插入点");
                        // Each text is added at once through DrawTools.AddDBtext with the fixed
                        // arguments 1, 0 and 0.8, so the texts already placed remain when the loop
                        // later ends.
                        if (pr2.Status == PromptStatus.OK)
                        {
                            //添加单行文字
                            DrawTools.AddDBtext(doc.Database, pr2.Value, num.ToString(), 1D, 0D, 0.8);
                            num++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }


        /// <summary>
        /// 快速编号功能升级版
        /// </summary>
        [CommandMethod("QuickNumbering2")]
        public void QuickNumbering2()
        {
            
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // The gate runs inside the try here, so an exception from it is reported on the
                // command line like any other.
                if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
                PromptResult prRes = editor.GetString("\n请输入起始编号(可以带前后缀)");
                if (prRes.Status == PromptStatus.OK)  //成功输入
                {
                    string str = prRes.StringResult;   //起始编号
                    int num = 0;
                    string Prefix = null;
                    string Suffix = null;
                    // BasicsTools.GetInt returns the starting number and fills Prefix and Suffix
                    // by reference; each label is rebuilt from those three parts.
                    num = BasicsTools.GetInt(str, ref Prefix, ref Suffix);

                    while (true)
                    {
                        PromptPointResult pr2 = editor.GetPoint("\n请输入编号插入点");
                        // Null parts format as empty strings and Trim drops outer spaces; if
                        // GetInt yields prefix "A-", 3 and no suffix, successive points get "A-3",
                        // "A-4" and so on, with only the number advancing.
                        if (pr2.Status == PromptStatus.OK)
                        {
                            
                            //添加单行文字
                            DrawTools.AddDBtext(doc.Database, pr2.Value, string.Format("{0}{1}{2}", Prefix, num, Suffix).Trim(), 1D, 0D, 0.8);
                            num++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }

        #endregion

        #region 文本排列 

        /// <summary>
        /// The five alignment commands differ only in the TextAlignEnum value they pass to
        /// TextAlign.
        /// </summary>
        [CommandMethod("TextAlignCenter", CommandFlags.UsePickSet)]
        public void TextAlignCenter()
        {
            TextAlign(TextAlignEnum.center);
        }

        [CommandMethod("TextAlignRight", CommandFlags.UsePickSet)]
        public void TextAlignRight()
        {
            TextAlign(TextAlignEnum.right);
        }

        [CommandMethod("TextAlignLeft", CommandFlags.UsePickSet)]
        public void TextAlignLeft()
        {
            TextAlign(TextAlignEnum.left);
        }

        [CommandMethod("TextAlignTop",CommandFlags.UsePickSet)]
        public void TextAlignTop()
        {
            TextAlign(TextAlignEnum.top);
        }

        [CommandMethod("TextAlignBottom", CommandFlags.UsePickSet)]
        public void TextAlignBottom()
        {
            TextAlign(TextAlignEnum.bottom);
        }

        [CommandMethod("TextRowSpacing", CommandFlags.UsePickSet)]
        public void TextRowSpacing()
        {

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
                // The stored spacing is shown as a hint; an OK reply replaces it, Cancel ends the
                // command, and any other status keeps the stored value and still runs the spacing.
                PromptIntegerResult pox = editor.GetInteger(string.Format("\n请文字行间距<{0}>", TRowSpacing));
                if (pox.Status == PromptStatus.OK)
                {
                    TRowSpacing = pox.Value;
                }else if (pox.Status == PromptStatus.Cancel) {
                    return;
                }
                // Row spacing only: TextSpacing sorts by Y and steps each text up by this amount
                // from the lowest one.
                TextSpacing(TRowSpacing);
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        [CommandMethod("TextColumnWidth", CommandFlags.UsePickSet)]
        public void TextColumnWidth()
        {

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
                PromptIntegerResult pox = editor.GetInteger(string.Format("\n请文字列间距<{0}>", TColumnWidth));
                if (pox.Status == PromptStatus.OK)
                {
                    TColumnWidth = pox.Value;
                }
                else if (pox.Status == PromptStatus.Cancel)
                {
                    return;
                }
                // A zero row argument makes TextSpacing sort by X and step each text to the right
                // by the column amount.
                TextSpacing(0,TColumnWidth);
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }




        /// <summary>
        /// Shared worker for the five alignment commands: it sets DBText justification for the
        /// chosen edge, records each text's insertion point, sorts those points, and moves every
        /// text to the X or Y of the first text in sorted order.
        /// </summary>
        public void TextAlign(TextAlignEnum textAlign)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                // The gate receives the name TextAlign for all five commands.
                if (!initialization(MethodBase.GetCurrentMethod().Name)) return;
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                optn.MessageForAdding = "请选择需要排列的文字对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                if (ssget == null)
                {
                    optn.MessageForAdding = "未选中对象，请重新选择";
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();

                // Maps the requested alignment to a DBText justification; MText objects keep their
                // own attachment and are only moved.
                AttachmentPoint attachmentPoint = AttachmentPoint.BaseLeft;
                switch (textAlign)
                {
                    case TextAlignEnum.top:
                        attachmentPoint = AttachmentPoint.TopCenter;
                        break;
                    case TextAlignEnum.bottom:
                        attachmentPoint = AttachmentPoint.BottomCenter;
                        break;
                    case TextAlignEnum.center:
                        attachmentPoint = AttachmentPoint.BaseCenter;
                        break;
                    case TextAlignEnum.left:
                        attachmentPoint = AttachmentPoint.BaseLeft;
                        break;
                    case TextAlignEnum.right:
                        attachmentPoint = AttachmentPoint.BaseRight;
                        break;
                    default:
                        break;
                }
                

                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    #region 对齐文字
                    // Keyed by the entity objects themselves; each id appears once in a selection
                    // set, so Add meets no duplicate key.
                    Dictionary<Entity, Point3d> keyValuePairs = new Dictionary<Entity, Point3d>();
                    foreach (ObjectId id in ids)
                    {
                        Entity entity = tran.GetObject(id, OpenMode.ForWrite) as Entity;
                        DBText text = entity as DBText;
                        if (text == null)
                        {
                            MText mtext = entity as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                keyValuePairs.Add(entity, mtext.Location);
                                continue;
                            }
                        }
                        // Justify is assigned before Position is read, so the point recorded for
                        // sorting is read after the change.
                        text.Justify = attachmentPoint;
                        keyValuePairs.Add(entity, text.Position);
                    }
                    #endregion

                    #region 移动
                    Dictionary<Entity, Point3d> sorted = null;
                    double targetX = 0;
                    double targetY = 0;
                    if (textAlign == TextAlignEnum.left || textAlign == TextAlignEnum.right || textAlign == TextAlignEnum.center)
                    {
                        // Left and center sort by ascending X, so the leftmost text sets the
                        // column; right sorts descending, so the rightmost does. With X values 3,
                        // 1 and 7, left and center move all to 1 and right moves all to 7.
                        if (textAlign == TextAlignEnum.left || textAlign == TextAlignEnum.center) sorted = keyValuePairs.OrderBy(x=>x.Value.X).ToDictionary(x => x.Key, x => x.Value);
                        if (textAlign == TextAlignEnum.right) sorted = keyValuePairs.OrderByDescending(x => x.Value.X).ToDictionary(x => x.Key, x => x.Value);
                        foreach (var item in sorted.Keys)
                        {
                            Entity entity = tran.GetObject(item.Id, OpenMode.ForWrite) as Entity;
                            DBText text = entity as DBText;
                            if (text == null)
                            {
                                MText mtext = entity as MText;
                                if (mtext == null)
                                {
                                    continue;
                                }
                                else
                                {

                                    // The first text in sorted order supplies targetX and keeps
                                    // its own X; each later text moves horizontally only, keeping
                                    // its Y and Z.
                                    if (targetX == 0) targetX = mtext.Location.X;
                                    mtext.Location = new Point3d(targetX, mtext.Location.Y, mtext.Location.Z);
                                    continue;
                                }
                            }
                            if (targetX == 0) targetX = text.Position.X;
                            text.Position = new Point3d(targetX, text.Position.Y, text.Position.Z);
                        }
                    }
                    else
                    {
                        // Bottom sorts by ascending Y, so the lowest text sets the row; top sorts
                        // descending, so the highest does. With Y values 2, 9 and 5, bottom moves
                        // all to 2 and top moves all to 9.
                        if (textAlign == TextAlignEnum.bottom) sorted = keyValuePairs.OrderBy(x => x.Value.Y).ToDictionary(x => x.Key, x => x.Value);
                        if (textAlign == TextAlignEnum.top) sorted = keyValuePairs.OrderByDescending(x => x.Value.Y).ToDictionary(x => x.Key, x => x.Value);
                        foreach (var item in sorted.Keys)
                        {
                            Entity entity = tran.GetObject(item.Id, OpenMode.ForWrite) as Entity;
                            DBText text = entity as DBText;
                            if (text == null)
                            {
                                MText mtext = entity as MText;
                                if (mtext == null)
                                {
                                    continue;
                                }
                                else
                                {

                                    if (targetY == 0) targetY = mtext.Location.Y;
                                    mtext.Location = new Point3d(mtext.Location.X, targetY, mtext.Location.Z);
                                    continue;
                                }
                            }
                            // Only Y changes in this branch; X and Z are kept.
                            if (targetY == 0) targetY = text.Position.Y;
                            text.Position = new Point3d(text.Position.X, targetY, text.Position.Z);
                        }
                    }
                    #endregion



                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        /// <summary>
        /// Spaces selected texts evenly along one axis. A positive row sorts them by Y from the
        /// lowest and puts the k-th text (counting from zero) at lowestY + row·k; otherwise a
        /// positive columns sorts them by X from the leftmost and puts it at leftmostX + columns·k.
        /// The other coordinate of each text is kept. If neither value is positive nothing moves,
        /// though the transaction still commits.
        /// </summary>
        public void TextSpacing(int row,int columns=0)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                optn.MessageForAdding = "请选择需要排列的文字对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                if (ssget == null)
                {
                    optn.MessageForAdding = "未选中对象，请重新选择";
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();

                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {

                    #region 创建一个Point3d字典
                    Dictionary<Entity, Point3d> keyValuePairs = new Dictionary<Entity, Point3d>();

                    foreach (ObjectId id in ids)
                    {
                        Entity entity = tran.GetObject(id, OpenMode.ForWrite) as Entity;
                        DBText text = entity as DBText;
                        if (text == null)
                        {
                            MText mtext = entity as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                keyValuePairs.Add(entity, mtext.Location);
                                continue;
                            }
                        }
                        keyValuePairs.Add(entity, text.Position);
                    }

                    #endregion

                    #region Y坐标排序
                    Dictionary<Entity, Point3d> sorted = null;
                    if (row > 0)
                    {
                        // Row example: Y values 5, 30 and 12 with row 10 sort to 5, 12 and 30 and
                        // are placed at 5, 15 and 25.
                        sorted = keyValuePairs.OrderBy(x => x.Value.Y).ToDictionary(x => x.Key, x => x.Value);
                    }
                    else if (columns > 0)
                    {
                        // This branch is reached only when row is not positive.
                        sorted = keyValuePairs.OrderBy(x => x.Value.X).ToDictionary(x => x.Key, x => x.Value);
                    }
                    #endregion

                    // placed counts only the texts actually moved and multiplies both offsets, one
                    // of which is always zero here.
                    int placed = 0;
                    if (sorted != null)
                    {
                        double baseX = 0;
                        double baseY = 0;
                        #region 移动
                        foreach (var item in sorted.Keys)
                        {
                            Entity entity = tran.GetObject(item.Id, OpenMode.ForWrite) as Entity;
                            DBText text = entity as DBText;
                            if (text == null)
                            {
                                MText mtext = entity as MText;
                                if (mtext == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    // With columns at 0, baseX is reset from each text, so X stays
                                    // unchanged; with columns set, the first text fixes baseX.
                                    // baseY follows the same rule with row.
                                    if (baseX == 0|| columns==0) baseX = mtext.Location.X;
                                    if (baseY == 0 || row == 0) baseY = mtext.Location.Y;
                                    mtext.Location = new Point3d(baseX + columns * placed, baseY + row * placed, mtext.Location.Z);
                                    placed++;
                                    continue;
                                }

                            }
                            if (baseX == 0 || columns == 0) baseX = text.Position.X;
                            if (baseY == 0 || row == 0) baseY = text.Position.Y;
                            text.Position = new Point3d(baseX+ columns * placed, baseY + row  * placed, text.Position.Z);
                            placed++;
                        }
                        #endregion
                    }
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        #endregion

        #region 合并文本
        [CommandMethod("TextMerge")]
        public void TextMerge()
        {
            // Merges all selected texts into one MText. Strings are grouped into lines by exact Y
            // and ordered top to bottom, then the originals are erased and a new MText is created
            // at the topmost text's point with that text's height, layer and style.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            try
            {
                //创建一个数组，在里面存放所选中的文字格式
                TypedValue[] filValue = new TypedValue[4];
                ////文字对象
                filValue[0] = new TypedValue((int)DxfCode.Operator, "<or");
                filValue[1] = new TypedValue((int)DxfCode.Start, "TEXT");
                filValue[2] = new TypedValue((int)DxfCode.Start, "MTEXT");
                filValue[3] = new TypedValue((int)DxfCode.Operator, "or>");
                //过滤：只文字对象
                SelectionFilter filter = new SelectionFilter(filValue);
                PromptSelectionOptions optn = new PromptSelectionOptions();
                optn.MessageForAdding = "请选择需要合并的文本对象";
                //框选对象，放进数组中
                PromptSelectionResult entsPmt = editor.GetSelection(optn, filter);
                //判断是否成功选择
                if (entsPmt.Status != PromptStatus.OK) return;
                //存储选择到的实体
                var ssget = entsPmt.Value;
                if (ssget == null)
                {
                    editor.WriteMessage("\n选择对象为空.");
                    return;
                }
                ObjectId[] ids = ssget.GetObjectIds();
                //开启事务处理
                using (Transaction tran = doc.Database.TransactionManager.StartTransaction())
                {
                    // Keyed by Y position: labels sharing the exact same Y are joined on one line,
                    // separated by a space, in the order they were selected.
                    Dictionary<double, string> keyValuePairs = new Dictionary<double, string>();
                    // Point3d.Origin serves as the not-yet-set marker for point3d, which is
                    // replaced whenever a higher text is found; Height, LayerId and StyleId always
                    // come from the same text as point3d.
                    Point3d point3d = Point3d.Origin;
                    double Height = 0d;
                    // TextWidth ends as the widest input: MText uses its Width property, and
                    // DBText uses the X span of its geometric extents.
                    double TextWidth = 0d;
                    ObjectId LayerId = ObjectId.Null;
                    ObjectId StyleId = ObjectId.Null;
                    string StrValue = "";
                    #region 对文字进行,高度,颜色,图层, 样式 获取
                    foreach (ObjectId id in ids)
                    {
                        Entity entity = tran.GetObject(id, OpenMode.ForRead) as Entity;
                        DBText text = entity as DBText;
                        if (text == null)
                        {
                            MText mtext = entity as MText;
                            if (mtext == null)
                            {
                                continue;
                            }
                            else
                            {
                                // MText contributes its Text property, the string without
                                // formatting codes, while DBText contributes its TextString.
                                if (!keyValuePairs.ContainsKey(mtext.Location.Y)) keyValuePairs.Add(mtext.Location.Y, mtext.Text);
                                else keyValuePairs[mtext.Location.Y] += " " + mtext.Text;
                                if (point3d == Point3d.Origin || point3d.Y < mtext.Location.Y)
                                {
                                    point3d = mtext.Location;
                                    Height = mtext.TextHeight;
                                    LayerId = mtext.LayerId;
                                    StyleId = mtext.TextStyleId;
                                }
                                if (TextWidth < mtext.Width) TextWidth = mtext.Width;
                                continue;
                            }
                        }
                        else
                        {
                            // Y values must be exactly equal to share a line; 10.0 and 10.0001
                            // become separate lines.
                            if (!keyValuePairs.ContainsKey(text.Position.Y)) keyValuePairs.Add(text.Position.Y, text.TextString);
                            else keyValuePairs[text.Position.Y] += " " + text.TextString;
                            if (point3d == Point3d.Origin || point3d.Y < text.Position.Y)
                            {
                                point3d = text.Position;
                                Height = text.Height;
                                LayerId = text.LayerId;
                                StyleId = text.TextStyleId;
                            }
                            if (TextWidth < text.GeometricExtents.MaxPoint.X - text.GeometricExtents.MinPoint.X) TextWidth = text.GeometricExtents.MaxPoint.X - text.GeometricExtents.MinPoint.X;
                        }
                    }
                    #endregion

                    #region 创建新的文本对象  
                    // Sorting the keys in descending order puts the highest Y first. Example: "A"
                    // and "B" at Y 10 and "C" at Y 5 give "A B\nC\n"; every line, the last one
                    // included, ends with a line feed.
                    var value = keyValuePairs.Keys.OrderByDescending(a => a).ToList();
                    foreach (var item in value)
                    {
                        StrValue += keyValuePairs[item] + "\n";
                    }
                    #endregion

                    #region 删除所有的原始文本
                    // The originals are erased through EntTools.Erase before the merged text is
                    // created.
                    EntTools.Erase(ids);
                    #endregion

                    #region 回车替换为换行
                    // Carriage returns are turned into line feeds so line breaks inside merged
                    // labels survive. The merged text takes the topmost label's layer and style.
                    MText merged = tran.GetObject(CreatEntTools.AddMtext(point3d, StrValue.Replace('\r', '\n'), Height, TextWidth), OpenMode.ForWrite) as MText;
                    // The id returned by AddMtext is opened for write in this transaction, so
                    // these two assignments take effect at Commit.
                    merged.LayerId = LayerId;
                    merged.TextStyleId = StyleId;
                    #endregion
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                editor.WriteMessage("\n" + ex.Message);
            }
        }
        #endregion
    }
}
