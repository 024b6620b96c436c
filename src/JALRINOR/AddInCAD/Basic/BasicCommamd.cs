using Autodesk.AutoCAD.ApplicationServices;

namespace JALRINOR.AddInCAD.Basic
{
    /// <summary>
    /// Base class of the command classes.
    /// </summary>
    public class BasicCommamd
    {
        /// <summary>
        /// Called first by a command with its method's name: true when there is an active
        /// document to work on, else false and the command ends quietly.
        /// </summary>
        public static bool initialization(string name)
        {
            return Application.DocumentManager.MdiActiveDocument != null;
        }
    }
}
