// Stand-in of the CAD host's .NET API (not the real product): a prompt for a whole number or a keyword.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// A prompt for a whole number or a keyword.
    /// </summary>
    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message)
        {
        }
    }
}
