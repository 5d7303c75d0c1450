using System.ComponentModel;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.Fields.Columns
{
    /// <summary>
    /// Check cell of the field grid; a read-only (frozen) row shows the indeterminate state.
    /// </summary>
    public class FieldCheckCell : DataGridViewReadOnlyCheckBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            object formattedValue = base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

            if (ReadOnly)
                return CheckState.Indeterminate;

            return formattedValue;
        }
    }
}
