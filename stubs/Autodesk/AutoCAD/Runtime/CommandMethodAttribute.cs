// Stand-in of the CAD host's .NET API (not the real product): marks a method as a typed command.
namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Registers the method it marks as a command of the given name.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : System.Attribute
    {
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }
}
