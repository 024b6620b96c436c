// Stand-in of the CAD host's .NET API (not the real product): a prompt for one entity.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// A prompt for one entity.
    /// </summary>
    public class PromptEntityOptions : PromptOptions
    {
        public PromptEntityOptions(string message) : base(message)
        {
        }
    }
}
