using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.Fields.Columns
{
    /// <summary>
    /// Check column bound to <see cref="FieldGridItem.Checked"/>. Each change of a row's check,
    /// by the user or by <see cref="SetChecked"/>, raises <see cref="CheckChanged"/> with the row
    /// index; read-only rows are never checked.
    /// </summary>
    [DataGridViewColumnDesignTimeVisible(false)]
    public class FieldCheckColumn : DataGridViewReadOnlyCheckBoxColumn
    {
        public event ListChangedEventHandler CheckChanged;

        public FieldCheckColumn()
            : base(new FieldCheckCell())
        {
            AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            DataPropertyName = "Checked";
            HeaderText = "";
            MinimumWidth = 30;
            Name = "checkColumn";
            Resizable = DataGridViewTriState.False;
            SyncEditing = true;
        }

        public bool IsChecked(DataGridViewRow row)
        {
            if (DataGridView == null)
                return false;

            return IsChecked(GetCell(row));
        }

        public bool SetChecked(DataGridViewRow row, bool check)
        {
            if (DataGridView == null)
                return false;

            return SetChecked(GetCell(row), check, true);
        }

        public IEnumerable<DataGridViewRow> GetCheckedRows()
        {
            var dataGridView = DataGridView;

            if (dataGridView == null)
                return Enumerable.Empty<DataGridViewRow>();

            return dataGridView.Rows.ToEnumerable().Where(IsChecked);
        }

        protected DataGridViewCheckBoxCell GetCell(DataGridViewRow row)
        {
            return (DataGridViewCheckBoxCell)row.Cells[Index];
        }

        protected bool IsChecked(DataGridViewCheckBoxCell cell)
        {
            if (cell.ReadOnly)
                return false;

            return true.Equals(cell.FormattedValue);
        }

        protected bool SetChecked(DataGridViewCheckBoxCell cell, bool check, bool raiseEvent)
        {
            if (cell.ReadOnly)
                return false;

            if (IsChecked(cell) == check)
                return false;

            cell.Value = check;
            if (raiseEvent)
                OnCheckChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, cell.RowIndex));

            return true;
        }

        /// <summary>
        /// A click on a check box is committed at once, so the check counts before the cell is
        /// left; the cell then goes back into edit mode.
        /// </summary>
        protected override void CommitEdit(DataGridView dataGridView)
        {
            if (!(dataGridView.CurrentCell is DataGridViewCheckBoxCell cell) || !cell.IsInEditMode)
                return;

            SetChecked(cell, true.Equals(cell.EditingCellFormattedValue), true);

            if (!cell.IsInEditMode && dataGridView.CurrentCellAddress.X == cell.ColumnIndex && dataGridView.CurrentCellAddress.Y == cell.RowIndex)
                dataGridView.BeginEdit(true);
        }

        protected virtual void OnCheckChanged(ListChangedEventArgs e)
        {
            CheckChanged?.Invoke(this, e);
        }
    }
}
