/*
 * A check-box grid of fields. SetItems fills a binding list of FieldGridItem rows, and
 * SetFreezeIndices marks rows frozen. UpdateAllRowStyle turns frozen rows into read-only rows,
 * which the painting handler greys and the check column refuses to check. Checks change through
 * the check column, by a click, by Space in a text column, or by SetCheckedIndices, and each
 * change ends in FireCheckedChanged. ChangeItems holds that event back while a batch runs, so a
 * batch raises CheckedChanged at most once. GetCheckedItems reads the source items back from the
 * checked rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.ComponentModel;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Windows.Forms.Fields.Columns;

namespace SVFCloud.Excel.Windows.Forms.Fields
{
    /// <summary>
    /// Grid of fields with a check column, as in the Word add-in, laid out in code. The Excel
    /// field selection shows the check, label, name and data type columns and moves no rows.
    /// </summary>
    public class FieldGridPanel : BaseUserControl
    {
        /// <summary>
        /// The kinds of column a caller may list in Columns; each maps to one fixed column instance
        /// in the columns map.
        /// </summary>
        public enum ColumnType
        {
            Check,
            Label,
            Name,
            DataType
        }

        /// <summary>
        /// Colours laid over the cell style of read-only rows while they paint; static, so every
        /// panel shares one instance.
        /// </summary>
        private static readonly DataGridViewCellStyle FREEZE_STYLE = new DataGridViewCellStyle()
        {
            BackColor = SystemColors.ControlDark,
            ForeColor = SystemColors.ControlLightLight,
            SelectionBackColor = SystemColors.ControlDark,
            SelectionForeColor = SystemColors.ControlLightLight
        };

        private readonly DataGridView2 fieldGridView = new DataGridView2();
        private readonly FieldCheckColumn checkColumn = new FieldCheckColumn();
        private readonly FieldGridTextBoxColumn labelColumn = new FieldGridTextBoxColumn("Label", "Label");
        private readonly FieldGridTextBoxColumn nameColumn = new FieldGridTextBoxColumn("Name", "Name");
        private readonly FieldGridTextBoxColumn dataTypeColumn = new FieldGridTextBoxColumn("DataType", "Type");
        /// <summary>
        /// Kept out of the columns map and out of the Columns getter; it sits after the listed
        /// columns and takes the remaining width.
        /// </summary>
        private readonly DataGridViewFillColumn fillColumn = new DataGridViewFillColumn();
        /// <summary>
        /// The Columns getter searches this map by value to turn grid columns back into types, so
        /// every grid column other than fillColumn must be one of these instances.
        /// </summary>
        private readonly Dictionary<ColumnType, DataGridViewColumn> columns;
        /// <summary>
        /// Depth of nested ChangeItems calls; while it is above zero, FireCheckedChanged only
        /// records that a check changed.
        /// </summary>
        private int changedSuspendCount;
        /// <summary>
        /// Set when a check change arrives during a batch; cleared when CheckedChanged is raised.
        /// </summary>
        private bool checkedChanged;

        public event EventHandler CheckedChanged;

        [Category("Appearance")]
        public ColumnType[] Columns
        {
            // The result follows the grid's column order; for example, setting { Check, Name }
            // reads back as { Check, Name }.
            get => fieldGridView.Columns
                .Cast<DataGridViewColumn>()
                .Where(c => c != fillColumn)
                .Select(c => columns.First(pair => pair.Value == c).Key)
                .ToArray();
            // A null value leaves the columns unchanged. fillColumn is always re-added last.
            set
            {
                if (value is null)
                {
                    return;
                }
                fieldGridView.Columns.Clear();
                fieldGridView.Columns.AddRange(value.Select(type => columns[type]).ToArray());
                fieldGridView.Columns.Add(fillColumn);
            }
        }

        /// <summary>
        /// The Word grid shows row move buttons when this is true; this grid has none.
        /// </summary>
        [Category("Appearance"), DefaultValue(false)]
        public bool ItemMoveSupport { get; set; }

        public FieldGridPanel()
        {
            // The map must exist before the Columns setter below runs, because the setter looks
            // each type up in it.
            columns = new Dictionary<ColumnType, DataGridViewColumn>
            {
                { ColumnType.Check, checkColumn },
                { ColumnType.Label, labelColumn },
                { ColumnType.Name, nameColumn },
                { ColumnType.DataType, dataTypeColumn },
            };
            fillColumn.Name = "fillColumn";
            fieldGridView.AllowUserToAddRows = false;
            fieldGridView.AllowUserToDeleteRows = false;
            fieldGridView.AllowUserToResizeRows = false;
            fieldGridView.AutoGenerateColumns = false;
            fieldGridView.BackgroundColor = SystemColors.Window;
            fieldGridView.Dock = DockStyle.Fill;
            fieldGridView.RowHeadersVisible = false;
            fieldGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            fieldGridView.StandardTab = true;
            // Shows every column in the map, with fillColumn after them.
            Columns = columns.Keys.ToArray();
            // AutoGenerateColumns is off, so rows bind to the existing columns through each
            // column's DataPropertyName.
            fieldGridView.DataSource = new BindingList2<FieldGridItem>();
            fieldGridView.CellPainting += FieldGridView_CellPainting;
            // Rebinding recreates the rows, so the read-only flags taken from Freezed are applied
            // again here.
            fieldGridView.DataBindingComplete += (sender, e) => UpdateAllRowStyle();
            fieldGridView.KeyUp += FieldGridView_KeyUp;
            // Every check change, whether from a click, Space or SetCheckedIndices, goes through
            // FireCheckedChanged.
            checkColumn.CheckChanged += (sender, e) => FireCheckedChanged();
            Controls.Add(fieldGridView);
            Load += (sender, e) => ResizeColumns();
        }

        /// <summary>
        /// Replaces the rows; items whose Value is already listed are skipped. Returns the number
        /// of rows.
        /// </summary>
        public int SetItems(params FieldListItem[] items)
        {
            var list = GetBindingList();
            using (list.ListChangedLock())
            {
                fieldGridView.CurrentCell = null;
                list.Clear();
                // A null array gives an empty grid and a return value of 0.
                foreach (var item in items ?? new FieldListItem[0])
                {
                    // Values are compared with string equality, and the first item with a Value
                    // wins. For example, Values "Name", "Name", "Id" give two rows.
                    if (!list.Any(i => i.Item.Value == item.Value))
                    {
                        list.Add(FieldGridItem.Create(item));
                    }
                }
            }
            // New items are unfrozen, so this clears any read-only state left on the rows.
            UpdateAllRowStyle();
            return list.Count;
        }

        /// <summary>
        /// Rows whose index is not listed are unchecked; the change fires one CheckedChanged.
        /// </summary>
        public void SetCheckedIndices(params int[] indices)
        {
            // The check column can reach no cells until it belongs to the grid.
            if (checkColumn.DataGridView == null)
            {
                return;
            }
            // Duplicate or out-of-range indices have no effect. For example, {0, 2} on three rows
            // checks rows 0 and 2 and unchecks row 1; frozen rows keep their state because
            // SetChecked refuses read-only cells.
            var indicesSet = new HashSet<int>(indices);
            // Each row change raises the column's CheckChanged, and ChangeItems folds those into
            // at most one CheckedChanged.
            ChangeItems(() => fieldGridView.Rows.ToEnumerable().ForEach(row => checkColumn.SetChecked(row, indicesSet.Contains(row.Index))));
        }

        /// <summary>
        /// Rows whose index is not listed are unfrozen. A frozen row is read-only and cannot be
        /// checked.
        /// </summary>
        public void SetFreezeIndices(params int[] indices)
        {
            var indicesSet = new HashSet<int>(indices);
            // Only the bound item's Freezed flag changes here; its Checked value is left as it
            // was.
            fieldGridView.Rows.ToEnumerable().ForEach(row => GetGridItem(row).Freezed = indicesSet.Contains(row.Index));
            // Copies Freezed into row.ReadOnly. From then on a frozen row reads as unchecked, and
            // no CheckedChanged is raised here.
            UpdateAllRowStyle();
        }

        public FieldListItem[] GetCheckedItems()
        {
            // Rows are taken in grid order, including rows that SetFilter hides; a frozen row
            // never counts.
            return checkColumn.GetCheckedRows().Select(row => GetGridItem(row).Item).ToArray();
        }

        /// <summary>
        /// Shows the rows whose label or name holds the text, ignoring case; empty text shows
        /// every row.
        /// </summary>
        public void SetFilter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                fieldGridView.ChangeRowsVisible(null, true);
                return;
            }
            // Name is null for items without a field definition and is matched as empty text. For
            // example, "acc" matches the label "Account".
            fieldGridView.ChangeRowsVisible(row =>
            {
                var item = GetGridItem(row);
                return new[] { item.Label, item.Name }.Any(val => (val ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            }, true);
        }

        public void ResizeColumns()
        {
            fieldGridView.ResizeColumns(DataGridViewAutoSizeColumnsMode.Fill);
        }

        private void ChangeItems(Action action)
        {
            // The count drops again in finally, so an exception in the action does not leave
            // events held back for good.
            changedSuspendCount++;
            try
            {
                action();
            }
            finally
            {
                changedSuspendCount--;
            }
            // Only the outermost call raises the event. If the action throws, this is skipped, and
            // the recorded flag stays set until the next outermost batch.
            if (changedSuspendCount == 0 && checkedChanged)
            {
                FireCheckedChanged();
            }
        }

        private void FireCheckedChanged()
        {
            if (changedSuspendCount > 0)
            {
                checkedChanged = true;
                return;
            }
            checkedChanged = false;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        private BindingList2<FieldGridItem> GetBindingList()
        {
            // The constructor sets this data source, so the cast holds.
            return (BindingList2<FieldGridItem>)fieldGridView.DataSource;
        }

        private static FieldGridItem GetGridItem(DataGridViewRow row)
        {
            return row.DataBoundItem as FieldGridItem;
        }

        private void UpdateAllRowStyle()
        {
            foreach (DataGridViewRow row in fieldGridView.Rows)
            {
                // A row without a FieldGridItem is treated as not frozen.
                row.ReadOnly = GetGridItem(row)?.Freezed ?? false;
            }
        }

        private void FieldGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // A row's ReadOnly state marks it as frozen, because UpdateAllRowStyle copies Freezed
            // into ReadOnly.
            if (e.RowIndex >= 0 && (fieldGridView.Rows.GetRowState(e.RowIndex) & DataGridViewElementStates.ReadOnly) != 0)
            {
                // ApplyStyle copies only the colours set in FREEZE_STYLE, and only for this paint.
                e.CellStyle.ApplyStyle(FREEZE_STYLE);
            }
        }

        private void FieldGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Space toggles the check when the current cell is in a text column.
            var cell = fieldGridView.CurrentCell;
            // Space in the check column is left to the check box itself; skipping that column
            // keeps the check from toggling twice.
            if (e.KeyData == Keys.Space && checkColumn.DataGridView != null && cell != null && cell.ColumnIndex != checkColumn.Index && cell.RowIndex >= 0)
            {
                var row = cell.OwningRow;
                // On a frozen row this does nothing, because SetChecked refuses read-only cells.
                checkColumn.SetChecked(row, !checkColumn.IsChecked(row));
                e.Handled = true;
            }
        }
    }
}
