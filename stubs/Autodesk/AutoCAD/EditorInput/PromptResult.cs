// Stand-in of the CAD host's .NET API (not the real product): the answer to a prompt.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The status of an answer and its text: the string typed or the keyword chosen.
    /// </summary>
    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult = "")
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }
}
