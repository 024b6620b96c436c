// Stand-in of the CAD host's .NET API (not the real product): how a command runs.
namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Command options; UsePickSet lets the command take the pickfirst set.
    /// </summary>
    [System.Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 2,
    }
}
