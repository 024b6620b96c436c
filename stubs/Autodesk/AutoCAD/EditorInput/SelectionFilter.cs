// Stand-in of the CAD host's .NET API (not the real product): a selection filter.
using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Conditions a selected entity must meet: code 0 its type, 2 its block name, 8 its layer,
    /// each matched without regard to case; all must hold, but within -4 "&lt;or" … "or&gt;" one
    /// is enough. Other codes are not checked.
    /// </summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;

        public SelectionFilter(TypedValue[] values)
        {
            this.values = values;
        }

        internal bool Matches(Entity entity)
        {
            int index = 0;
            return Matches(entity, ref index, false);
        }

        bool Matches(Entity entity, ref int index, bool isOr)
        {
            bool result = !isOr;
            while (index < values.Length)
            {
                TypedValue value = values[index++];
                string text = Convert.ToString(value.Value);
                bool match;
                if (value.TypeCode == (int)DxfCode.Operator)
                {
                    if (text.EndsWith(">"))
                        return result;
                    match = Matches(entity, ref index, text.Equals("<or", StringComparison.OrdinalIgnoreCase));
                }
                else
                    match = value.TypeCode == (int)DxfCode.Start ? Same(entity.DxfName, text)
                        : value.TypeCode == (int)DxfCode.LayerName ? Same((entity.LayerId.Object as LayerTableRecord)?.Name, text)
                        : value.TypeCode == (int)DxfCode.BlockName ? entity is BlockReference reference && Same(reference.Name, text)
                        : true;
                result = isOr ? result || match : result && match;
            }
            return result;
        }

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
