// Stand-in of the CAD host's .NET API (not the real product): the application.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// The open document, alerts (printed) and system variables (PICKSTYLE starts at 1).
    /// </summary>
    public static class Application
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static void ShowAlertDialog(string message) => DocumentManager.MdiActiveDocument.Editor.Print("Alert: " + message);

        public static object GetSystemVariable(string name) => variables[name];

        public static void SetSystemVariable(string name, object value)
        {
            variables[name] = value;
        }

        /// <summary>
        /// Makes the document the open one, with the system variables as at start.
        /// </summary>
        internal static void Open(Document document)
        {
            DocumentManager.MdiActiveDocument = document;
            variables.Clear();
            variables["PICKSTYLE"] = (short)1;
        }
    }
}
