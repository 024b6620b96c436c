// Stand-in of the CAD host's .NET API (not the real product): a drawn object.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A drawn object: its layer, colour index (256 is by layer) and highlight.
    /// </summary>
    public abstract class Entity : DBObject
    {
        public ObjectId LayerId { get; set; }
        public int ColorIndex { get; set; } = 256;
        internal bool IsHighlighted { get; private set; }

        /// <summary>
        /// Plain approximate extents; texts are taken as a box of one height per line and one
        /// height times the width factor per character.
        /// </summary>
        public abstract Extents3d GeometricExtents { get; }

        /// <summary>
        /// The DXF type name that selection filters match with code 0.
        /// </summary>
        internal abstract string DxfName { get; }

        public void Highlight()
        {
            IsHighlighted = true;
        }

        /// <summary>
        /// Moves the entity by the given displacement (Database.Wblock).
        /// </summary>
        internal abstract void Move(Geometry.Vector3d offset);

        internal Entity Copy() => (Entity)MemberwiseClone();
    }
}
