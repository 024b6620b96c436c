// Stand-in of the CAD host's .NET API (not the real product): the answer to a prompt for a whole number.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The answer to a prompt for a whole number; Value is set when the status is OK.
    /// </summary>
    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, int value = default(int), string stringResult = "") : base(status, stringResult)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
