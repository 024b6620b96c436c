// Stand-in of the CAD host's .NET API (not the real product): the answer to a prompt for a point.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The answer to a prompt for a point; Value is set when the status is OK.
    /// </summary>
    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Autodesk.AutoCAD.Geometry.Point3d value = default(Autodesk.AutoCAD.Geometry.Point3d), string stringResult = "") : base(status, stringResult)
        {
            Value = value;
        }

        public Autodesk.AutoCAD.Geometry.Point3d Value { get; }
    }
}
