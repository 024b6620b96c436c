// Stand-in of the CAD program (not the real product): a console host that loads the plug-in, runs
// the commands typed on its input and prints the drawing at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    /// <summary>
    /// One session on one new drawing: a line of input is a command name when no prompt is open,
    /// else the answer to the open prompt.
    /// </summary>
    public class Host
    {
        readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        readonly TextReader input;
        readonly TextWriter output;
        readonly Document document;

        public Host(TextReader input, TextWriter output, string drawingName)
        {
            this.input = input;
            this.output = output;
            Database database = new Database(true, false);
            HostApplicationServices.WorkingDatabase = database;
            document = new Document(drawingName, database, new Editor(database, input, output));
            Application.Open(document);
            Register(typeof(DrawingCommands));
        }

        /// <summary>
        /// Registers every command method of the plug-in's public classes, as NETLOAD does.
        /// </summary>
        public void Load(Assembly plugin)
        {
            foreach (Type type in plugin.GetExportedTypes())
                Register(type);
        }

        void Register(Type type)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                CommandMethodAttribute attribute = method.GetCustomAttribute<CommandMethodAttribute>();
                if (attribute != null)
                    commands[attribute.GlobalName] = method;
            }
        }

        /// <summary>
        /// Runs commands until the input ends, then prints the drawing.
        /// </summary>
        public void Run()
        {
            Editor editor = document.Editor;
            string line;
            while (!editor.Ended && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                    Execute(line.Trim());
            }
            output.WriteLine("Drawing:");
            output.Write(DrawingPrinter.Print(document.Database, editor.PickFirst));
        }

        void Execute(string name)
        {
            output.WriteLine("Command: " + name);
            if (!commands.TryGetValue(name, out MethodInfo method))
            {
                output.WriteLine("Unknown command \"" + name + "\".");
                return;
            }
            Editor editor = document.Editor;
            editor.Flags = method.GetCustomAttribute<CommandMethodAttribute>().Flags;
            if (!editor.Flags.HasFlag(CommandFlags.UsePickSet))
                editor.PickFirst.Clear();
            object target = null;
            if (!method.IsStatic && !instances.TryGetValue(method.DeclaringType, out target))
                instances[method.DeclaringType] = target = Activator.CreateInstance(method.DeclaringType);
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException error)
            {
                output.WriteLine("Error: " + error.InnerException.Message);
            }
        }

        /// <summary>
        /// AcadHost.exe PLUGIN.dll [DRAWING.dwg] &lt; script
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AcadHost.exe PLUGIN.dll [DRAWING.dwg] < script");
                return 2;
            }
            Encoding utf8 = new UTF8Encoding(false);
            TextWriter output = new StreamWriter(Console.OpenStandardOutput(), utf8) { AutoFlush = true };
            TextReader input = new StreamReader(Console.OpenStandardInput(), utf8);
            Host host = new Host(input, output, Path.GetFullPath(args.Length > 1 ? args[1] : "Drawing1.dwg"));
            host.Load(Assembly.LoadFrom(args[0]));
            host.Run();
            return 0;
        }
    }
}
