/*
 * Button cell that can be disabled as a whole through Enabled, or per row by overriding IsEnabled.
 * A disabled cell ignores key down and mouse enter, move and down, takes its colours from the
 * owning column's DisabledCellStyle, and in Flat style is painted in several passes with a dimmed
 * face. GetInheritedStyle requires the owning column to be a DataGridViewEnabledButtonColumn,
 * whose DefaultCellStyle it switches only for the length of that call.
 */
using System.Drawing;
using System.Windows.Forms;

using DraveNix.Utilities.Drawing;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Reflection;

namespace DraveNix.Utilities.Windows.Forms
{
	public class DataGridViewEnabledButtonCell : DataGridViewButtonCell
	{
		public bool Enabled { get; set; }

		/// <summary>
		/// The grid clones the cell template for new rows, so Enabled must be copied here or clones
		/// would take the constructor's true.
		/// </summary>
		public override object Clone()
		{
			var cell = (DataGridViewEnabledButtonCell)base.Clone();
			cell.Enabled = Enabled;

			return cell;
		}

		public DataGridViewEnabledButtonCell()
		{
			Enabled = true;
		}

		/// <summary>
		/// Per-row hook; by default it ignores rowIndex and returns the cell-wide Enabled.
		/// </summary>
		protected virtual bool IsEnabled(int rowIndex)
		{
			return Enabled;
		}

		public override DataGridViewCellStyle GetInheritedStyle(DataGridViewCellStyle inheritedCellStyle, int rowIndex, bool includeColors)
		{
			var owningColumn = (DataGridViewEnabledButtonColumn)OwningColumn;

			// While this is on, the column's DefaultCellStyle getter returns the disabled style,
			// so the base computes the inherited style from it; finally turns it off even if the
			// base throws.
			owningColumn.UseDisabledCellStyle(!IsEnabled(rowIndex));
			try {
				return base.GetInheritedStyle(inheritedCellStyle, rowIndex, includeColors);
			} finally {
				owningColumn.UseDisabledCellStyle(false);
			}
		}

		protected override void Paint(
			Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Only a disabled cell in Flat style is painted in passes; everything else is drawn by
			// the base in one call.
			if (!IsEnabled(rowIndex) && (FlatStyle == FlatStyle.Flat)) {
				PaintDisabledFlat(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			} else {
				PaintBase(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			}
		}

		/// <summary>
		/// Paints in four passes, each limited by masking paintParts: background, border and
		/// selection background with the given style; the button face with a dimmed fore colour;
		/// the focus rectangle with the cell's own colours; then text and error icon with the given
		/// style.
		/// </summary>
		protected void PaintDisabledFlat(
			Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			PaintBase(
				graphics, clipBounds, cellBounds, rowIndex,
				elementState, value, formattedValue, errorText,
				cellStyle, advancedBorderStyle,
				paintParts & (DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground));

			// Changes go to a clone so the caller's cellStyle stays intact for the last pass.
			var newStyle = cellStyle.Clone();
			// DataGridViewElementStates.Selected

			var selected = (elementState & DataGridViewElementStates.Selected) != 0;
			var color = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
			// GetBrightness returns 0 to 1; light text above 0.7, such as white at 1.0, gives
			// ControlLight, and darker text gives ControlDark.
			float brightness = color.GetBrightness();
			newStyle.ForeColor = ((brightness > 0.7) ? SystemColors.ControlLight : SystemColors.ControlDark);
			// Setting both fore colours makes the dimmed colour apply whether or not the cell is
			// selected.
			newStyle.SelectionForeColor = newStyle.ForeColor;

			PaintBase(
				graphics, clipBounds, cellBounds, rowIndex,
				elementState, value, formattedValue, errorText,
				newStyle, advancedBorderStyle,
				paintParts & DataGridViewPaintParts.ContentBackground);

			// For the focus pass the colours matching the current selection state are copied into
			// both the normal and selection slots.
			newStyle.ForeColor = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
			newStyle.SelectionForeColor = newStyle.ForeColor;
			newStyle.BackColor = selected ? cellStyle.SelectionBackColor : cellStyle.BackColor;
			newStyle.SelectionBackColor = newStyle.BackColor;

			PaintBase(
				graphics, clipBounds, cellBounds, rowIndex,
				elementState, value, formattedValue, errorText,
				newStyle, advancedBorderStyle,
				paintParts & DataGridViewPaintParts.Focus);

			PaintBase(
				graphics, clipBounds, cellBounds, rowIndex,
				elementState, value, formattedValue, errorText,
				cellStyle, advancedBorderStyle,
				paintParts & (DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));
		}

		/// <summary>
		/// Lets the passes call the base Paint directly, without re-entering this class's Paint
		/// override.
		/// </summary>
		protected void PaintBase(
			Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(
				graphics, clipBounds, cellBounds, rowIndex,
				elementState, value, formattedValue, errorText,
				cellStyle, advancedBorderStyle, paintParts);
		}

		protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
		{
			// Key down for a disabled row never reaches the base, so the button does not react to
			// the keyboard.
			if (IsEnabled(rowIndex)) {
				base.OnKeyDown(e, rowIndex);
			}
		}

		protected override void OnMouseEnter(int rowIndex)
		{
			if (IsEnabled(rowIndex)) {
				base.OnMouseEnter(rowIndex);
			}
		}

		protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
		{
			if (IsEnabled(e.RowIndex)) {
				base.OnMouseMove(e);
			}
		}

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (IsEnabled(e.RowIndex)) {
				base.OnMouseDown(e);
			}
		}

		public override string ToString()
		{
			// Formats as, for example, DataGridViewEnabledButtonCell { ColumnIndex=2, RowIndex=5
			// }.
			return DataGridViewExtensions.ToString(this);
		}
	}
}
