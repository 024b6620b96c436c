using System.Windows;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using SYNEVAN.AddInCAD.Tools;
#pragma warning disable CS1591
namespace JALRINOR.AddInCAD.General
{
    /// <summary>
    /// Holds no members; the layer helpers called elsewhere come from SYNEVAN.AddInCAD.Tools.
    /// </summary>
    public class LayerTools
    {
      
        public LayerTools()
        {

        }

    }
}
#pragma warning restore CS1591
