// Stand-in of the CAD host's .NET API (not the real product): the file dialog, answered from the host's input.
using System;
using System.Linq;
using DialogResult = System.Windows.Forms.DialogResult;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>
    /// Asks for files: one line of paths separated by ";"; none is Cancel.
    /// </summary>
    public class OpenFileDialog
    {
        readonly string title;
        string[] files = new string[0];

        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
        {
            this.title = title;
        }

        [Flags]
        public enum OpenFileDialogFlags
        {
            AllowMultiple = 4096,
        }

        public DialogResult ShowDialog()
        {
            string line = Application.DocumentManager.MdiActiveDocument.Editor.Ask(title) ?? "";
            files = line.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(file => file.Trim()).ToArray();
            return files.Length > 0 ? DialogResult.OK : DialogResult.Cancel;
        }

        public string[] GetFilenames() => files;
    }
}
