using System;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// How the shell makes the image (SIIGBF flags).
    /// </summary>
    [Flags]
    public enum ThumbnailOptions
    {
        /// <summary>
        /// Resized to fit the asked size; a thumbnail, or else the icon.
        /// </summary>
        None = 0,
    }
}
