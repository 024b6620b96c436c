// Stand-in of the CAD host's .NET API (not the real product): the answer to a prompt for a selection.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The answer to a prompt for a selection; Value is set when the status is OK.
    /// </summary>
    public class PromptSelectionResult : PromptResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value = default(SelectionSet), string stringResult = "") : base(status, stringResult)
        {
            Value = value;
        }

        public SelectionSet Value { get; }
    }
}
