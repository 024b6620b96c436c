// Stand-in of the CAD host's .NET API (not the real product): what a prompt shows.
namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// A prompt's message and keywords; the keywords are shown in brackets after the message
    /// unless AppendKeywordsToMessage is false.
    /// </summary>
    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;

        internal string Text => AppendKeywordsToMessage && Keywords.Names.Count > 0
            ? Message.TrimEnd() + " [" + string.Join("/", Keywords.Names) + "]" : Message;
    }
}
