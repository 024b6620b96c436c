// Stand-in of the CAD host's .NET API (not the real product): the id of an object of a drawing.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Refers to one object of a drawing; Null refers to none.
    /// </summary>
    public struct ObjectId
    {
        internal readonly DBObject Object;

        internal ObjectId(DBObject obj)
        {
            Object = obj;
        }

        public static ObjectId Null => default(ObjectId);
        public bool IsNull => Object == null;
        public Database Database => Object?.Database;

        public static bool operator ==(ObjectId a, ObjectId b) => a.Object == b.Object;
        public static bool operator !=(ObjectId a, ObjectId b) => a.Object != b.Object;
        public override bool Equals(object obj) => obj is ObjectId other && other.Object == Object;
        public override int GetHashCode() => Object == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Object);

        /// <summary>
        /// The entity's handle in brackets, e.g. "(1F)"; "(0)" for other objects.
        /// </summary>
        public override string ToString() => "(" + (Object == null ? 0 : Object.Handle).ToString("X") + ")";
    }
}
