// Stand-in of the CAD host's .NET API (not the real product): a selection.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The entities the user selected.
    /// </summary>
    public class SelectionSet
    {
        readonly ObjectId[] ids;

        internal SelectionSet(ObjectId[] ids)
        {
            this.ids = ids;
        }

        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }
}
