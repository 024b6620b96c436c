using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Calculations done by the CAD program's native library.
    /// </summary>
    public static class CalculationTools
    {
        /// <summary>
        /// Converts a world point to a pixel of the given viewport's window; returns the status code.
        /// </summary>
        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "acedCoordFromWorldToPixel")]
        public static extern int acedCoordFromWorldToPixel(int viewport, Point3d world, ref System.Drawing.Point pixel);
    }
}
