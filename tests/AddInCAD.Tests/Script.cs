using System;
using System.IO;
using System.Linq;
using AcadHost;
using JALRINOR.AddInCAD.General;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddInCAD.Tests
{
    /// <summary>
    /// Runs a script through the host's command dispatch, as a user types it, and reads what the
    /// host printed.
    /// </summary>
    internal static class Script
    {
        /// <summary>
        /// Everything printed by a session on a new drawing in the folder (a new one by default).
        /// </summary>
        public static string Run(string script, string folder = null)
        {
            StringWriter output = new StringWriter();
            Host host = new Host(new StringReader(script), output, Path.Combine(folder ?? NewFolder(), "Drawing1.dwg"));
            host.Load(typeof(TextCommands).Assembly);
            host.Run();
            return output.ToString();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "addincad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The printed drawing's line of the entity with that handle.
        /// </summary>
        public static string Entity(string output, string handle)
        {
            return Drawing(output).FirstOrDefault(line => line.StartsWith(handle + " "));
        }

        public static string[] Drawing(string output)
        {
            string drawing = output.Substring(output.LastIndexOf("Drawing:", StringComparison.Ordinal) + "Drawing:".Length);
            return drawing.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string Text(string x, string y, string text, string height = "2.5")
        {
            return "TEXT\n" + x + "," + y + "\n" + height + "\n0\n" + text + "\n";
        }
    }
}
