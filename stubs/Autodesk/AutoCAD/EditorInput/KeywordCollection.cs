// Stand-in of the CAD host's .NET API (not the real product): a prompt's keywords.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// The keywords a prompt takes, and the one Enter gives.
    /// </summary>
    public class KeywordCollection
    {
        internal readonly List<string> Names = new List<string>();

        public string Default { get; set; }

        public void Add(string name)
        {
            Names.Add(name);
        }

        internal string Match(string answer) => Names.FirstOrDefault(name => name.Equals(answer.Trim(), StringComparison.OrdinalIgnoreCase));
    }
}
