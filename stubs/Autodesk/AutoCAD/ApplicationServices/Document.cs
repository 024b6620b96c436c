// Stand-in of the CAD host's .NET API (not the real product): an open drawing.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// An open drawing: its file name, drawing and command line.
    /// </summary>
    public class Document
    {
        internal Document(string name, Database database, Editor editor)
        {
            Name = name;
            Database = database;
            Editor = editor;
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }
    }
}
