// Stand-in of the CAD host's .NET API (not the real product): a prompt for a selection.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// A prompt for a selection, shown with MessageForAdding.
    /// </summary>
    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects";
    }
}
