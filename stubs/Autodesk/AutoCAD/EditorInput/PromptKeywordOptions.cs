// Stand-in of the CAD host's .NET API (not the real product): a prompt for a keyword.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// A prompt for a keyword.
    /// </summary>
    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message)
        {
        }

        public bool AllowNone { get; set; }
    }
}
