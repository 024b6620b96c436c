using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools.NewTools
{
    /// <summary>
    /// A list of typed values, as extended data is built.
    /// </summary>
    public class TypedValueList : List<TypedValue>
    {
        /// <summary>
        /// A list holding the values.
        /// </summary>
        public TypedValueList(TypedValue[] values) : base(values)
        {
        }

        /// <summary>
        /// Adds a value with its group code.
        /// </summary>
        public void Add(DxfCode code, object value)
        {
            Add(new TypedValue((int)code, value));
        }
    }
}
