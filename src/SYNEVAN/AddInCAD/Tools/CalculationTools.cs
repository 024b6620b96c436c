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
        /// Converts a world point to a pixel of the given viewport's window; true on success.
        /// accore.dll exports this C++ function only under its decorated name (64-bit).
        /// </summary>
        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?acedCoordFromWorldToPixel@@YA_NHQEBNAEAVCPoint@@@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool acedCoordFromWorldToPixel(int viewport, Point3d world, ref System.Drawing.Point pixel);
    }
}
