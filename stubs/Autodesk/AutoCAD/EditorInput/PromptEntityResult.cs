// Stand-in of the CAD host's .NET API (not the real product): the answer to an entity pick.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The answer to a prompt for one entity; ObjectId is set when the status is OK.
    /// </summary>
    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId = default(ObjectId)) : base(status)
        {
            ObjectId = objectId;
        }

        public ObjectId ObjectId { get; }
    }
}
