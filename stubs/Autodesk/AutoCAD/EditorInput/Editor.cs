// Stand-in of the CAD host's .NET API (not the real product): the command line, answered from the host's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Prompts the user: each prompt reads one line of the host's input and prints the prompt
    /// with the answer. "*Cancel*" is Esc, an empty line Enter; the end of input cancels.
    /// </summary>
    public class Editor
    {
        readonly Database database;
        readonly TextReader input;
        readonly TextWriter output;

        internal Editor(Database database, TextReader input, TextWriter output)
        {
            this.database = database;
            this.input = input;
            this.output = output;
        }

        /// <summary>
        /// The flags of the running command.
        /// </summary>
        internal CommandFlags Flags { get; set; }

        /// <summary>
        /// Set once the input has ended.
        /// </summary>
        internal bool Ended { get; private set; }

        internal List<ObjectId> PickFirst { get; } = new List<ObjectId>();

        internal void Print(string text) => output.WriteLine(text);

        /// <summary>
        /// The answer to a prompt; null for Esc or the end of input.
        /// </summary>
        internal string Ask(string message)
        {
            string line = Ended ? null : input.ReadLine();
            Ended = line == null;
            Print(message.Trim() + ": " + (line ?? "*Cancel*"));
            return line == "*Cancel*" ? null : line;
        }

        /// <summary>
        /// Leading newlines are dropped and a line end is always added, unlike the host's
        /// WriteMessage, which writes the text as given and adds no line end.
        /// </summary>
        public void WriteMessage(string message) => Print(message.TrimStart('\n'));

        public PromptResult GetString(string message)
        {
            string line = Ask(message);
            return line == null ? new PromptResult(PromptStatus.Cancel) : new PromptResult(PromptStatus.OK, line);
        }

        public PromptIntegerResult GetInteger(string message) => GetInteger(new PromptIntegerOptions(message));

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string line = Ask(options.Text);
                if (line == null)
                    return new PromptIntegerResult(PromptStatus.Cancel);
                if (line.Trim().Length == 0)
                    return options.Keywords.Default == null ? new PromptIntegerResult(PromptStatus.None)
                        : new PromptIntegerResult(PromptStatus.Keyword, 0, options.Keywords.Default);
                if (int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                    return new PromptIntegerResult(PromptStatus.OK, value);
                string keyword = options.Keywords.Match(line);
                if (keyword != null)
                    return new PromptIntegerResult(PromptStatus.Keyword, 0, keyword);
                Print("Requires an integer value or option keyword.");
            }
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string line = Ask(options.Text);
                if (line == null)
                    return new PromptResult(PromptStatus.Cancel);
                string keyword = line.Trim().Length == 0 ? options.Keywords.Default : options.Keywords.Match(line);
                if (keyword != null)
                    return new PromptResult(PromptStatus.OK, keyword);
                if (line.Trim().Length == 0 && options.AllowNone)
                    return new PromptResult(PromptStatus.None);
                Print("Invalid option keyword.");
            }
        }

        public PromptPointResult GetPoint(string message)
        {
            while (true)
            {
                string line = Ask(message);
                if (line == null)
                    return new PromptPointResult(PromptStatus.Cancel);
                if (line.Trim().Length == 0)
                    return new PromptPointResult(PromptStatus.None);
                // Only "x,y" or "x,y,z" with invariant-culture numbers is read; relative or polar
                // entry, which the host's point prompt accepts, is rejected here as an invalid
                // point.
                double[] xyz = line.Split(',').Select(part => double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : double.NaN).ToArray();
                if ((xyz.Length == 2 || xyz.Length == 3) && !xyz.Any(double.IsNaN))
                    return new PromptPointResult(PromptStatus.OK, new Point3d(xyz[0], xyz[1], xyz.Length == 3 ? xyz[2] : 0));
                Print("Invalid point.");
            }
        }

        public PromptEntityResult GetEntity(string message) => GetEntity(new PromptEntityOptions(message));

        /// <summary>
        /// Picks one entity of model space by its handle.
        /// </summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null)
                    return new PromptEntityResult(PromptStatus.Cancel);
                if (line.Trim().Length == 0)
                    return new PromptEntityResult(PromptStatus.None);
                // The answer is taken as a hexadecimal handle of a model space entity, where the
                // host's prompt takes a pick on screen.
                Entity entity = Find(line);
                if (entity != null)
                    return new PromptEntityResult(PromptStatus.OK, entity.Id);
                Print("*Invalid selection*");
            }
        }

        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions(), null);

        public PromptSelectionResult GetSelection(SelectionFilter filter) => GetSelection(new PromptSelectionOptions(), filter);

        /// <summary>
        /// Handles separated by spaces, or ALL; a command flagged UsePickSet takes the pickfirst
        /// set instead when there is one. What the filter drops is left out; an empty selection
        /// is an Error.
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            List<Entity> chosen;
            if (Flags.HasFlag(CommandFlags.UsePickSet) && PickFirst.Count > 0)
            {
                Print(options.MessageForAdding.Trim() + ": (pickfirst set)");
                chosen = PickFirst.Select(id => (Entity)id.Object).ToList();
                PickFirst.Clear();
            }
            else
            {
                string line = Ask(options.MessageForAdding);
                if (line == null)
                    return new PromptSelectionResult(PromptStatus.Cancel);
                chosen = line.Trim().Equals("ALL", StringComparison.OrdinalIgnoreCase) ? ModelSpace.ToList()
                    : line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Find).Where(entity => entity != null).ToList();
            }
            return Selected(chosen, filter);
        }

        /// <summary>
        /// Every entity of model space that passes the filter.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Selected(ModelSpace, filter);

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            PickFirst.Clear();
            PickFirst.AddRange(selectedObjects);
        }

        IEnumerable<Entity> ModelSpace => database.ModelSpace.Entities.Where(entity => !entity.IsErased);

        Entity Find(string handle) => long.TryParse(handle.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long value)
            ? ModelSpace.FirstOrDefault(entity => entity.Handle == value) : null;

        static PromptSelectionResult Selected(IEnumerable<Entity> entities, SelectionFilter filter)
        {
            ObjectId[] ids = entities.Where(entity => !entity.IsErased && (filter == null || filter.Matches(entity)))
                .Select(entity => entity.Id).Distinct().ToArray();
            return ids.Length == 0 ? new PromptSelectionResult(PromptStatus.Error) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }
    }
}
