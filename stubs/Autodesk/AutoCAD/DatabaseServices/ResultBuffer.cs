// Stand-in of the CAD host's .NET API (not the real product): a list of code and value pairs.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A list of typed values, as extended data is set and read.
    /// </summary>
    public sealed class ResultBuffer
    {
        readonly TypedValue[] values;

        public ResultBuffer(params TypedValue[] values)
        {
            this.values = (TypedValue[])values.Clone();
        }

        public TypedValue[] AsArray() => (TypedValue[])values.Clone();
    }
}
