// Stand-in of the CAD host's .NET API (not the real product): a code and value pair.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A DXF group code with its value, as in filters and extended data.
    /// </summary>
    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }
}
