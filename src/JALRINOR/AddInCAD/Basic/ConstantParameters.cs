namespace JALRINOR.AddInCAD.Basic
{
    /// <summary>
    /// Layer names shared by the commands.
    /// </summary>
    public static class ConstantParameters
    {
        /// <summary>
        /// Layer of the guide lines the find commands draw; the next search erases them.
        /// </summary>
        public const string LayerFindLine = "Yz-Find-Line";

        /// <summary>
        /// Layer of the group-name texts that ExportGroup lets the user pick.
        /// </summary>
        public const string LayerSelectFilter = "Yz-Group-Name";
    }
}
