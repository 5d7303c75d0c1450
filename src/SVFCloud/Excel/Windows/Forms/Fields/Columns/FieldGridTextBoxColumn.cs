using System.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.Fields.Columns
{
    /// <summary>
    /// Read-only text column of the field grid, bound to a <see cref="FieldGridItem"/> property.
    /// </summary>
    [DataGridViewColumnDesignTimeVisible(false)]
    public class FieldGridTextBoxColumn : DataGridViewTextBoxColumn
    {
        public FieldGridTextBoxColumn(string dataPropertyName, string headerText)
        {
            DataPropertyName = dataPropertyName;
            HeaderText = headerText;
            Name = dataPropertyName;
            ReadOnly = true;
            Resizable = DataGridViewTriState.True;
            SortMode = DataGridViewColumnSortMode.NotSortable;
        }
    }
}
