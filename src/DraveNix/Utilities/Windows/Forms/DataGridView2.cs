/*
 * Extends DataGridView in three ways: a dimmed selection style when the grid loses focus, Ctrl
 * with the navigation keys moving the current cell without changing the selection, and Ctrl+Space
 * toggling the current cell's selection. Focus events swap DefaultCellStyle between the saved
 * active style and a clone merged with InactiveCellStyle, and a non-null activeCellStyle marks the
 * inactive state. Keys go from ProcessDataGridViewKey to per-key virtual handlers, then to
 * CurrentCellOffsetMove and CurrentCellMove. CurrentCellMove puts the earlier selection back while
 * selectionChangedEvents is locked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using DraveNix.Utilities.Drawing;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
	[DesignerCategory("Default")]
	public class DataGridView2 : DataGridView
	{
		#region Layout

		/// <summary>
		/// Suspends the grid first and then both scroll bars; the ResumeLayout overloads undo this
		/// in reverse order, so calls must be paired.
		/// </summary>
		public void SuspendLayout()
		{
			base.SuspendLayout();

			HorizontalScrollBar.SuspendLayout();
			VerticalScrollBar.SuspendLayout();
		}

		public void ResumeLayout()
		{
			HorizontalScrollBar.ResumeLayout();
			VerticalScrollBar.ResumeLayout();

			base.ResumeLayout();
		}

		public void ResumeLayout(bool performLayout)
		{
			// The same performLayout flag goes to both scroll bars and to the grid.
			HorizontalScrollBar.ResumeLayout(performLayout);
			VerticalScrollBar.ResumeLayout(performLayout);

			base.ResumeLayout(performLayout);
		}
		#endregion

		#region InactiveCellStyle
		/// <summary>
		/// Shared template that sets only the selection colours, so ApplyStyle in
		/// SetInactiveCellStyle overrides only those and keeps fonts, alignment and other colours.
		/// </summary>
		private static readonly DataGridViewCellStyle INACTIVE_CELL_STYLE = new DataGridViewCellStyle {
			SelectionBackColor = SystemColors.InactiveCaption,
			SelectionForeColor = SystemColors.ControlText
		};

		private DataGridViewCellStyle inactiveCellStyle;

		/// <summary>
		/// Each grid clones the template, so edits made through the InactiveCellStyle getter change
		/// only this grid and never INACTIVE_CELL_STYLE.
		/// </summary>
		private readonly DataGridViewCellStyle defaultInactiveCellStyle = INACTIVE_CELL_STYLE.Clone();

		[AppearanceWinFormsCategory]
		[Description("フォーカスが外れた時のセルスタイル")]
		[AmbientValue(null)]
		public DataGridViewCellStyle InactiveCellStyle {
			get {
				// A null setting falls back to this grid's copy of the default. That is why
				// ShouldSerializeInactiveCellStyle checks the field and not this property.
				return inactiveCellStyle ?? defaultInactiveCellStyle;
			}
			set {
				inactiveCellStyle = value;
			}
		}

		/// <summary>
		/// The designer finds this by naming convention, so only an explicitly set style is written
		/// out.
		/// </summary>
		private bool ShouldSerializeInactiveCellStyle()
		{
			return inactiveCellStyle != null;
		}
		#endregion

		/// <summary>
		/// Holds the grid's real DefaultCellStyle while the inactive style is shown; null means the
		/// active style is in place, which makes both swap methods safe to call repeatedly.
		/// </summary>
		private DataGridViewCellStyle activeCellStyle;

		protected void SetActiveStyle()
		{
			// No swapping at design time, so the designer only ever sees the real
			// DefaultCellStyle.
			if (DesignMode) return;

			// Does nothing unless SetInactiveCellStyle saved a style first, so a second call
			// cannot overwrite DefaultCellStyle with a stale value.
			if (activeCellStyle != null) {
				DefaultCellStyle = activeCellStyle;
				activeCellStyle = null;
			}
		}

		protected void SetInactiveCellStyle()
		{
			if (DesignMode) return;

			// Without this check a second call would save the already dimmed style as the active
			// one and lose the original.
			if (activeCellStyle == null) {
				activeCellStyle = DefaultCellStyle;

				// The merge is done on a clone, so the saved activeCellStyle is never modified and
				// can be restored as is.
				var style = activeCellStyle.Clone();
				style.ApplyStyle(InactiveCellStyle);

				DefaultCellStyle = style;
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// The grid shows the inactive style from creation until OnGotFocus first runs.
			SetInactiveCellStyle();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// The style is swapped before the base raises GotFocus, so handlers already see the
			// active style; OnLostFocus follows the same order.
			SetActiveStyle();

			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			SetInactiveCellStyle();

			base.OnLostFocus(e);
		}

		#region ShowFocusCues

		private bool showFocusCues;

		/// <summary>
		/// Once showFocusCues is set, focus rectangles are drawn even where the base would hide
		/// them; only SetShowFocusCues(false) clears it.
		/// </summary>
		protected override bool ShowFocusCues {
			get {
				return showFocusCues || base.ShowFocusCues;
			}
		}

		protected void SetShowFocusCues(bool value)
		{
			showFocusCues = value;
		}
		#endregion

		private EventPendingLocker selectionChangedEvents = new EventPendingLocker();

		public DataGridView2()
		{
			// The handler re-enters OnSelectionChanged with empty args, so a held-back
			// notification passes through FireEvent again.
			selectionChangedEvents.ResumeEvent += (sender, e) => OnSelectionChanged(EventArgs.Empty);
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			// The base call, which raises SelectionChanged, is handed to selectionChangedEvents
			// instead of running directly.
			selectionChangedEvents.FireEvent(() => base.OnSelectionChanged(e));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled) {
				// Any key the grid handled turns focus cues on, and they stay on afterwards.
				SetShowFocusCues(true);
			}
		}

		#region ProcessKey

		/// <summary>
		/// Each navigation key and Space gets its own virtual handler so a subclass can override
		/// single keys; all other keys go to the base.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			switch (e.KeyCode) {
			case Keys.Up:
				return ProcessUpKey(e.KeyData);

			case Keys.Down:
				return ProcessDownKey(e.KeyData);

			case Keys.Left:
				return ProcessLeftKey(e.KeyData);

			case Keys.Right:
				return ProcessRightKey(e.KeyData);

			case Keys.Home:
				return ProcessHomeKey(e.KeyData);

			case Keys.End:
				return ProcessEndKey(e.KeyData);

			case Keys.PageUp:
				return ProcessPriorKey(e.KeyData);

			case Keys.PageDown:
				return ProcessNextKey(e.KeyData);

			case Keys.Space:
				return ProcessSpaceKey(e.KeyData);

			default:
				return base.ProcessDataGridViewKey(e);
			}
		}
		protected virtual bool ProcessUpKey(Keys keyData)
		{
			// Only Ctrl with no Shift or Alt takes this path and moves one row without touching
			// the selection; any other combination keeps the base behaviour.
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(-1, 0);
				return true;
			}

			return base.ProcessUpKey(keyData);
		}

		protected virtual bool ProcessDownKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(+1, 0);
				return true;
			}

			return base.ProcessDownKey(keyData);
		}

		protected virtual bool ProcessLeftKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(0, -1);
				return true;
			}

			return base.ProcessLeftKey(keyData);
		}

		protected virtual bool ProcessRightKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(0, +1);
				return true;
			}

			return base.ProcessRightKey(keyData);
		}

		protected virtual bool ProcessHomeKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				// The current row index is below Rows.Count, so this offset always falls below 0
				// and is clamped to the first row; Ctrl+End clamps to the last row the same way.
				CurrentCellOffsetMove(-Rows.Count, 0);
				return true;
			}

			return base.ProcessHomeKey(keyData);
		}

		protected virtual bool ProcessEndKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(+Rows.Count, 0);
				return true;
			}

			return base.ProcessEndKey(keyData);
		}

		protected virtual bool ProcessPriorKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				// Moves by the number of fully displayed rows, one page.
				CurrentCellOffsetMove(-DisplayedRowCount(false), 0);
				return true;
			}

			return base.ProcessPriorKey(keyData);
		}

		protected virtual bool ProcessNextKey(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				CurrentCellOffsetMove(+DisplayedRowCount(false), 0);
				return true;
			}

			return base.ProcessNextKey(keyData);
		}

		protected virtual bool ProcessSpaceKey(Keys keyData)
		{
			// Toggles only the current cell and reports the key as handled even when there is no
			// current cell.
			if ((keyData & Keys.Modifiers) == Keys.Control) {
				if (CurrentCell != null) {
					CurrentCell.Selected = !CurrentCell.Selected;
				}
				return true;
			}

			return base.ProcessSpaceKey(keyData);
		}
		#endregion

		/// <summary>
		/// Clamps the target to the grid, then steps back towards the current cell past hidden rows
		/// and columns. Example: current row 3, offset -10 gives -7, clamped to 0; if rows 0 and 1
		/// are hidden the loop stops at row 2.
		/// </summary>
		protected void CurrentCellOffsetMove(int rowOffset, int columnOffset)
		{
			// A zero offset is a no-op.
			if ((rowOffset == 0) && (columnOffset == 0)) return;

			var current = CurrentCell;

			if (current == null) return;

			var row = current.RowIndex + rowOffset;
			if (row < 0) {
				row = 0;
			} else if (Rows.Count <= row) {
				row = Rows.Count - 1;
			}
			while ((Rows.GetRowState(row) & DataGridViewElementStates.Visible) == 0) {
				row += (row < current.RowIndex) ? 1 : -1;
			}

			var col = current.ColumnIndex + columnOffset;
			if (col < 0) {
				col = 0;
			} else if (ColumnCount <= col) {
				col = ColumnCount - 1;
			}
			while (!Columns[col].Visible) {
				col += (col < current.ColumnIndex) ? 1 : -1;
			}

			CurrentCellMove(row, col);
		}

		protected void CurrentCellMove(int rowIndex, int columnIndex)
		{
			// Bounds are checked before indexing so the exception names both coordinates.
			if ((rowIndex < 0) || (Rows.Count <= rowIndex) || (columnIndex < 0) || (ColumnCount <= columnIndex))
				throw new ArgumentOutOfRangeException($"Invalid Cell index: (Row, Column) = ({rowIndex}, {columnIndex})");

			CurrentCellMove(Rows[rowIndex].Cells[columnIndex]);
		}

		/// <summary>
		/// Setting CurrentCell resets the selection, so the selection state of the old and new cell
		/// and the list of selected cells are recorded first and put back afterwards.
		/// </summary>
		protected void CurrentCellMove(DataGridViewCell cell)
		{
			var oldCell = CurrentCell;

			// The same cell, including both null, needs no work.
			if (oldCell == cell) return;

			var oldCellWasSelected = oldCell?.Selected ?? false;
			var cellWasSelected = cell?.Selected ?? false;
			// ToList copies the selection, since SelectedCells changes once CurrentCell is set.
			var selected = SelectedCells.Cast<DataGridViewCell>().ToList();
			
			// Selection changes made inside this block go through selectionChangedEvents instead
			// of straight to SelectionChanged handlers.
			using (selectionChangedEvents.Lock()) {
				CurrentCell = cell;

				if (oldCell != null) {
					oldCell.Selected = oldCellWasSelected;
				}
				if (cell != null) {
					cell.Selected = cellWasSelected;
				}

				// Reselects every cell that was selected before the move.
				selected.ForEach(c => c.Selected = true);
			}
		}
	}
}
