/*
 * Read-only image column, bound by default to Hints, that turns each row's FieldGridItemHints
 * flags into an icon and a tooltip. When the column joins or leaves a grid, it moves its
 * CellFormatting and CellToolTipTextNeeded handlers from the old grid to the new one, and those
 * handlers act only on this column's cells. Formatting replaces the flags with an image from
 * imageList, keyed by the flag's name, and the tooltip handler reads the raw flags from the cell.
 * When both flags are set, Required wins in both places because it is tested last.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    [DesignerCategory("Component")]
    [DataGridViewColumnDesignTimeVisible(false)]
    public partial class FieldKindIconColumn : DataGridViewImageColumn
    {
        #region Fields

        /// <summary>
        /// The grid whose events this column is subscribed to. It is kept separately so the old
        /// grid can still be detached after DataGridView has changed.
        /// </summary>
        private DataGridView dataGridView;

        #endregion

        #region Properties

        #region Public Properties

        [DefaultValue(typeof(DataGridViewAutoSizeColumnMode), "DisplayedCells")]
        public new DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }

        [DefaultValue("Hints")]
        public new string DataPropertyName
        {
            get { return base.DataPropertyName; }
            set { base.DataPropertyName = value; }
        }

        [DefaultValue(30)]
        public new int MinimumWidth
        {
            get { return base.MinimumWidth; }
            set { base.MinimumWidth = value; }
        }

        [DefaultValue(true)]
        public new bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }

        [DefaultValue(DataGridViewTriState.False)]
        public new DataGridViewTriState Resizable
        {
            get { return base.Resizable; }
            set { base.Resizable = value; }
        }

        #endregion

        #endregion

        #region Constructors

        public FieldKindIconColumn()
        {
            InitializeComponent();
            Initialize();
        }

        public FieldKindIconColumn(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            // Keys are the enum names, the same strings OnCellFormatting uses to look the images
            // up.
            imageList.Images.Add(FieldGridItemHints.Required.ToString(), Properties.Resources.ICON_ITEM_REQUIRED);
            imageList.Images.Add(FieldGridItemHints.ReadOnly.ToString(), Properties.Resources.ICON_ITEM_READONLY);
        }

        #endregion

        #region Methods

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // Runs when the column is added to or removed from a grid; on removal DataGridView is
            // null, so the old grid is only detached.
            SetDataGridView(this.DataGridView);
        }

        private void SetDataGridView(DataGridView value)
        {
            // Skipping an unchanged grid keeps the handlers from being subscribed twice.
            if (dataGridView == value)
                return;

            // OldValue
            DetachDataGridView(dataGridView);

            // NewValue
            dataGridView = value;
            AttachDataGridView(value);
        }

        protected virtual void AttachDataGridView(DataGridView dataGridView)
        {
            if (dataGridView == null) return;

            dataGridView.CellFormatting += dataGridView_CellFormatting;
            dataGridView.CellToolTipTextNeeded += dataGridView_CellToolTipTextNeeded;
        }

        protected virtual void DetachDataGridView(DataGridView dataGridView)
        {
            if (dataGridView == null) return;

            dataGridView.CellFormatting -= dataGridView_CellFormatting;
            dataGridView.CellToolTipTextNeeded -= dataGridView_CellToolTipTextNeeded;
        }

        protected void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Expects the bound value to be a FieldGridItemHints. The value is cleared first, so a
            // row with neither flag shows no image. E.g. Required | ReadOnly first picks the
            // read-only image, then overwrites it with the required one.
            var tag = (FieldGridItemHints)e.Value;
            e.Value = null;

            if ((tag & FieldGridItemHints.ReadOnly) != 0)
                e.Value = imageList.Images[FieldGridItemHints.ReadOnly.ToString()];

            if ((tag & FieldGridItemHints.Required) != 0)
                e.Value = imageList.Images[FieldGridItemHints.Required.ToString()];
        }

        protected void OnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // Negative row indexes belong to the column header, which has no hints value.
            if (e.RowIndex >= 0)
            {
                // Reads the cell's stored Value, the raw flags, because its formatted value is an
                // image.
                var tag = (FieldGridItemHints)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                if ((tag & FieldGridItemHints.ReadOnly) != 0)
                    e.ToolTipText = Resources.Messages.FIELD_HINTS_READONLY;

                if ((tag & FieldGridItemHints.Required) != 0)
                    e.ToolTipText = Resources.Messages.FIELD_HINTS_REQUIRED;
            }
        }

        #endregion

        #region Event Handlers

        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The grid raises these events for every column, so only this column's cells are
            // handled. The column is looked up in the grid, because Mono keeps the old Index of a
            // column removed from the grid.
            if (e.ColumnIndex >= 0 && ((DataGridView)sender).Columns[e.ColumnIndex] == this)
                OnCellFormatting(sender, e);
        }

        private void dataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Same filter as the formatting handler: skips row-header cells and cells of other
            // columns.
            if (e.ColumnIndex >= 0 && ((DataGridView)sender).Columns[e.ColumnIndex] == this)
                OnCellToolTipTextNeeded(sender, e);
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // components owns imageList, so disposing it releases the icon images.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}
