// Stand-in of the CAD host's .NET API (not the real product): an object of a drawing.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// An object held by a drawing. Entities get handles 1, 2, 3 … in the order they join it.
    /// </summary>
    public abstract class DBObject : System.IDisposable
    {
        internal long Handle;

        public ObjectId Id => new ObjectId(this);
        public Database Database { get; internal set; }
        public bool IsErased { get; private set; }

        /// <summary>
        /// The extended data: per registered application, code 1001 with its name, then its values.
        /// </summary>
        public ResultBuffer XData { get; set; }

        public void UpgradeOpen()
        {
        }

        public void Erase()
        {
            IsErased = true;
        }

        /// <summary>
        /// Holds no native object, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
