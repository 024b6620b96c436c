// Stand-in of the CAD host's .NET API (not the real product): how a prompt ended.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// How the user answered a prompt: OK, a keyword, Enter (None), Esc (Cancel) or nothing
    /// usable (Error).
    /// </summary>
    public enum PromptStatus
    {
        Keyword = -5005,
        Cancel = -5002,
        Error = -5001,
        None = 5000,
        OK = 5100,
    }
}
