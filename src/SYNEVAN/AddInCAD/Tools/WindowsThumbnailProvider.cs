/*
 * Gets the shell's image of a file as a Bitmap: the path becomes a shell item through its image
 * factory interface, which renders a GDI bitmap handle at the asked size; the handle is copied
 * into a Bitmap and deleted. Failing HRESULTs from either call are thrown, and the COM object is
 * released even when rendering fails.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// The thumbnail that Windows Explorer shows for a file.
    /// </summary>
    public static class WindowsThumbnailProvider
    {
        const string IShellItemImageFactoryGuid = "bcc18b79-ba16-442f-80c4-8a59c30c463b";

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern int SHCreateItemFromParsingName(string path, IntPtr bindContext, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.Interface)] out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        [ComImport]
        [Guid(IShellItemImageFactoryGuid)]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IShellItemImageFactory
        {
            /// <summary>
            /// PreserveSig keeps the HRESULT as the return value so ThrowExceptionForHR can check
            /// it.
            /// </summary>
            [PreserveSig]
            int GetImage(SIZE size, ThumbnailOptions flags, out IntPtr phbm);
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SIZE
        {
            public int cx;
            public int cy;
        }

        /// <summary>
        /// The shell's image of the file at the given size.
        /// </summary>
        public static Bitmap GetThumbnail(string fileName, int width, int height, ThumbnailOptions options)
        {
            Marshal.ThrowExceptionForHR(SHCreateItemFromParsingName(fileName, IntPtr.Zero, new Guid(IShellItemImageFactoryGuid), out IShellItemImageFactory factory));
            IntPtr hBitmap;
            try
            {
                Marshal.ThrowExceptionForHR(factory.GetImage(new SIZE { cx = width, cy = height }, options, out hBitmap));
            }
            finally
            {
                Marshal.ReleaseComObject(factory);
            }
            try
            {
                // FromHbitmap copies the pixels, so deleting the handle after it does not affect
                // the returned Bitmap and keeps the GDI object from leaking.
                return Image.FromHbitmap(hBitmap);
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }
    }
}
