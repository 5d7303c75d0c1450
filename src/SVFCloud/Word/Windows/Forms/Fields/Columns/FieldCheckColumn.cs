/*
 * Check box column, bound by default to Checked, that lets code and a context menu check or
 * uncheck rows. Every write ends in SetChecked on one cell, which skips read-only cells and cells
 * already in the wanted state and returns whether anything changed. Single-row changes raise
 * CheckChanged as ItemChanged with the row index, while batches raise one Reset with index -1.
 * Edits made in the grid go through CommitEdit, which writes the editing value the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    [DesignerCategory("Component")]
    [DataGridViewColumnDesignTimeVisible(false)]
    public partial class FieldCheckColumn : FieldGridCheckBoxColumn, IFieldGridToolStripProvider
    {
        #region Events

        /// <summary>
        /// Raised only when a cell's value actually changes, and once per batch rather than once
        /// per row.
        /// </summary>
        public event ListChangedEventHandler CheckChanged;
        
        #endregion

        #region Properties

        #region Public Properties

        [DefaultValue(typeof(DataGridViewAutoSizeColumnMode), "DisplayedCells")]
        public new DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }

        [DefaultValue("Checked")]
        public new string DataPropertyName
        {
            get { return base.DataPropertyName; }
            set { base.DataPropertyName = value; }
        }

        [DefaultValue("")]
        public new string HeaderText
        {
            get { return base.HeaderText; }
            set { base.HeaderText = value; }
        }

        [DefaultValue(30)]
        public new int MinimumWidth
        {
            get { return base.MinimumWidth; }
            set { base.MinimumWidth = value; }
        }

        [DefaultValue(typeof(DataGridViewTriState), "False")]
        public new DataGridViewTriState Resizable
        {
            get { return base.Resizable; }
            set { base.Resizable = value; }
        }

        [DefaultValue(true)]
        public new bool SyncEditing
        {
            get { return base.SyncEditing; }
            set { base.SyncEditing = value; }
        }

        #endregion

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public FieldCheckColumn()
            : base(null, new FieldCheckCell())
        {
            InitializeComponent();
            Initialize();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public FieldCheckColumn(IContainer container)
            : base(container, new FieldCheckCell())
        {
            InitializeComponent();
            Initialize();
        }
        

        private void Initialize()
        {
            // Every menu item, separator included, gets the same handler; MenuItemClicked tells
            // the items apart by reference.
            contextMenuStrip.Items.ToEnumerable().ForEach(item => item.Click += contextMenuItem_Clicked);
        }

        #endregion

        #region IFieldGridToolStripProvider Members

        public ToolStrip GetToolStrip(FieldGridItem[] selectedItems)
        {
            // The two selected-items entries are enabled only for a non-empty selection, so null
            // or an empty array disables them; the all-items entries are not touched here.
            selectedItemsCheckMenuItem.Enabled = selectedItemsUncheckMenuItem.Enabled = (selectedItems != null && selectedItems.Length > 0);
            return contextMenuStrip;
        }

        #endregion

        #region Methods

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

            // Passing true raises ItemChanged for this row if it changed; the result is false for
            // an unattached column, a read-only cell or an unchanged value.
            return SetChecked(row, check, true);
        }

        public void SetChecked(IEnumerable<DataGridViewRow> rows, bool check)
        {
            if (DataGridView == null)
                return;

            bool raiseEvent = false;
            // The non-short-circuit |= still calls SetChecked for every row. E.g. checking three
            // rows, one already checked and one read-only, changes one row and raises a single
            // Reset.
            rows.ForEach(row => raiseEvent |= SetChecked(row, check, false));
            if (raiseEvent)
                OnCheckChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public IEnumerable<DataGridViewRow> GetCheckedRows()
        {
            var dataGridView = DataGridView;

            if (dataGridView == null)
                return Enumerable.Empty<DataGridViewRow>();

            // Where runs only when the result is enumerated, so it reflects the cells' state at
            // that time, not at this call.
            return dataGridView.Rows.ToEnumerable().Where(IsChecked);
        }

        #endregion

        #region Protected Methods

        protected DataGridViewCheckBoxCell GetCell(DataGridViewRow row)
        {
            if (row == null || DataGridView == null)
                return null;

            return (DataGridViewCheckBoxCell)row.Cells[Index];
        }

        protected bool IsChecked(DataGridViewCheckBoxCell cell)
        {
            // ReadOnly is tested before the cast because FieldCheckCell formats read-only cells as
            // a CheckState, which would not unbox to bool; a read-only cell therefore counts as
            // unchecked.
            if (cell.ReadOnly)
                return false;

            return (bool)cell.FormattedValue;
        }

        protected bool SetChecked(DataGridViewRow row, bool check, bool raiseEvent)
        {
            return SetChecked(GetCell(row), check, raiseEvent);
        }

        protected bool SetChecked(DataGridViewCheckBoxCell cell, bool check, bool raiseEvent)
        {
            if (cell.ReadOnly)
                return false;

            if (IsChecked(cell) == check)
                return false;

            // ParseFormattedValue turns the bool into a value of the cell's value type, using its
            // inherited style, instead of storing the bool directly.
            cell.Value = cell.ParseFormattedValue(check, cell.InheritedStyle, null, null);
            if (raiseEvent)
                OnCheckChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, cell.RowIndex));

            return true;
        }

        protected override void CommitEdit(DataGridView dataGridView)
        {
            // Acts only when the grid's current cell is a check box cell; any other current cell
            // is left alone.
            if (dataGridView.CurrentCell is DataGridViewCheckBoxCell cell)
                CommitEdit(cell);
        }

        protected void CommitEdit(DataGridViewCheckBoxCell cell)
        {
            if (!cell.IsInEditMode)
                return;

            // The editing value is the state the user toggled to, not yet the stored Value;
            // SetChecked compares it with the formatted value and writes only on a difference.
            bool check = (bool)cell.EditingCellFormattedValue;
            SetChecked(cell, check, true);

            // If writing the value took the cell out of edit mode while it is still the grid's
            // current cell, editing is started on it again.
            if (cell.IsInEditMode == false)
            {
                var dataGridView = cell.DataGridView;

                var currentCellAddress = dataGridView.CurrentCellAddress;
                if (currentCellAddress.X == cell.ColumnIndex && currentCellAddress.Y == cell.RowIndex)
                {
                    dataGridView.BeginEdit(true);
                }
            }
        }

        protected virtual void OnCheckChanged(ListChangedEventArgs e)
        {
            // Subclasses can override this; the null-conditional call copes with having no
            // subscribers.
            CheckChanged?.Invoke(this, e);
        }

        #endregion

        #region Private Methods

        private void MenuItemClicked(ToolStripItem item)
        {
            var dataGridView = DataGridView;
            
            if (item == selectedItemsCheckMenuItem) SetChecked(dataGridView.SelectedRows.ToEnumerable(), true);
            if (item == selectedItemsUncheckMenuItem) SetChecked(dataGridView.SelectedRows.ToEnumerable(), false);
            if (item == allItemsCheckMenuItem) SetChecked(dataGridView.Rows.ToEnumerable(), true);
            if (item == allItemsUncheckMenuItem) SetChecked(dataGridView.Rows.ToEnumerable(), false);
        }

        #endregion

        #region Event Handlers

        private void contextMenuItem_Clicked(object sender, EventArgs e)
        {
            MenuItemClicked((ToolStripItem)sender);
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}
