/*
 * Extension and helper methods for DataGridView: applying an auto-size mode once, filtering rows
 * by a predicate, finding the nearest visible cell to a hidden one, scrolling a row into view and
 * formatting columns and cells as text. ChangeRowsVisible ties these together: after hiding rows
 * it moves the current cell with GetNearVisibleCell and then calls ScrollIn. The nearest-cell
 * search fixes the column first and the row second, each time looking after the cell and then
 * before it, unless beforeFirst reverses the order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace DraveNix.Utilities.Windows.Forms
{
	public static class DataGridViewExtensions
	{
		/// <summary>
		/// Setting the mode sizes the columns, and the old mode is restored in finally so the
		/// sizing stays a one-off.
		/// </summary>
		public static void ResizeColumns(this DataGridView dataGridView, DataGridViewAutoSizeColumnsMode mode)
		{
			var old = dataGridView.AutoSizeColumnsMode;
			try {
				dataGridView.AutoSizeColumnsMode = mode;
			} finally {
				dataGridView.AutoSizeColumnsMode = old;
			}
		}

		/// <summary>
		/// Shows the rows the predicate accepts and hides the rest; a null predicate shows every
		/// row, and the new row is kept visible. Returns true when all rows end up visible, false
		/// when none do, and null when only some do or the grid is null. Example: 10 rows with 4
		/// passing gives null.
		/// </summary>
		public static bool? ChangeRowsVisible(this DataGridView dataGridView, Func<DataGridViewRow, bool> predicate, bool autoScroll = true)
		{
			if (dataGridView == null) return null;

			// Without a predicate no row is hidden, so the current cell needs no tracking.
			var currentCell = predicate == null ? null : dataGridView.CurrentCell;
			var findCurrentCell = (currentCell != null);

			var totalOfVisibles = 0;
			var rows = dataGridView.Rows;
			foreach (DataGridViewRow row in rows) {
				var visible = (predicate == null) || row.IsNewRow || predicate(row);

				if (visible) {
					totalOfVisibles++;
				}

				// At the current cell's row: if the row stays visible no move is needed and
				// currentCell is dropped; otherwise CurrentCell is cleared before the row is
				// hidden, and currentCell keeps the old cell for finding a replacement.
				if (findCurrentCell && (row.Index == currentCell.RowIndex)) {
					findCurrentCell = false;

					if (visible) {
						currentCell = null;
					} else {
						dataGridView.CurrentCell = null;
					}
				}

				row.Visible = visible;
			}

			// The old cell is now in a hidden row; the nearest visible cell, searched after it
			// first, becomes current, and if none exists the grid keeps no current cell.
			if (currentCell != null) {
				var newCell = GetNearVisibleCell(currentCell);
				if (newCell != null) {
					dataGridView.CurrentCell = newCell;
				}
			}

			if (autoScroll) {
				var c = dataGridView.CurrentCell;

				if (c != null) {
					ScrollIn(dataGridView, c.RowIndex);
				}
			}
			
			if (totalOfVisibles == 0) return false;
			if (totalOfVisibles != rows.Count) return null;

			return true;
		}

		/// <summary>
		/// 表示しているセルを返します。
		/// もし、セルが非表示の場合は近いセルを返します。
		/// 近いセルが見つからない場合は、<c>null</c> を返します。
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static DataGridViewCell GetNearVisibleCell(DataGridViewCell cell)
		{
			return GetNearVisibleCell(cell, false);
		}

		/// <summary>
		/// The single flag sets the search order for both rows and columns.
		/// </summary>
		public static DataGridViewCell GetNearVisibleCell(DataGridViewCell cell, bool beforeFirst = false)
		{
			return GetNearVisibleCell(cell, beforeFirst, beforeFirst);
		}

		public static DataGridViewCell GetNearVisibleCell(DataGridViewCell cell, bool beforeFirstRow = false, bool beforeFirstColumn = false)
		{
			// A null result from the column step makes the row step return null as well.
			if ((cell == null) || cell.Visible) return cell;

			return GetNearVisibleRowCell(
					GetNearVisibleColumnCell(cell, beforeFirstColumn),
					beforeFirstRow);
		}

		public static DataGridViewCell GetNearVisibleColumnCell(DataGridViewCell cell, bool beforeFirst = false)
		{
			if ((cell == null) || cell.OwningColumn.Visible) return cell;

			// Searches columns after the cell first, then before; beforeFirst reverses this.
			// Select is lazy, so the second search runs only if the first finds nothing.
			IEnumerable<Func<DataGridViewCell, DataGridViewCell>> funcs = EnumerableExtensions.Create<Func<DataGridViewCell, DataGridViewCell>>(FindAfterColumnCell, FindBeforeColumnCell);
			if (beforeFirst) {
				funcs = funcs.Reverse();
			}
			return funcs
				.Select(func => func(cell))
				.FirstOrDefault(newCell => newCell != null);
		}

		private static DataGridViewCell FindBeforeColumnCell(DataGridViewCell cell)
		{
			var columns = cell.DataGridView.Columns;
			for (var i = cell.ColumnIndex - 1; i >= 0; i--) { // 前の列から開始する
				var newCell = GetVisibleColumnCell(columns[i], cell);
				if (newCell != null) return newCell;
			}

			return null;
		}

		private static DataGridViewCell FindAfterColumnCell(DataGridViewCell cell)
		{
			var columns = cell.DataGridView.Columns;
			var count = columns.Count;
			for (var i = cell.ColumnIndex + 1; i < count; i++) { // 次の列から開始する
				var newCell = GetVisibleColumnCell(columns[i], cell);
				if (newCell != null) return newCell;
			}

			return null;
		}

		private static DataGridViewCell GetVisibleColumnCell(DataGridViewColumn column, DataGridViewCell cell)
		{
			return column.Visible ? GetColumnCell(column, cell) : null;
		}

		private static DataGridViewCell GetColumnCell(DataGridViewColumn column, DataGridViewCell cell)
		{
			// Picks the cell in the same row as cell under the given column.
			return column.DataGridView.Rows[cell.RowIndex].Cells[column.Index];
		}

		public static DataGridViewCell GetNearVisibleRowCell(DataGridViewCell cell, bool beforeFirst = false)
		{
			if ((cell == null) || cell.OwningRow.Visible) return cell;

			// Same order and laziness as the column search, but over rows in the cell's column.
			IEnumerable<Func<DataGridViewCell, DataGridViewCell>> funcs = EnumerableExtensions.Create<Func<DataGridViewCell, DataGridViewCell>>(FindAfterRowCell, FindBeforeRowCell);
			if (beforeFirst) {
				funcs = funcs.Reverse();
			}
			return funcs
				.Select(func => func(cell))
				.FirstOrDefault(newCell => newCell != null);
		}

		private static DataGridViewCell FindBeforeRowCell(DataGridViewCell cell)
		{
			var rows = cell.DataGridView.Rows;
			for (var i = cell.RowIndex - 1; i >= 0; i--) { // 前の行から開始する
				var newCell = GetVisibleRowCell(rows[i], cell);
				if (newCell != null) return newCell;
			}

			return null;
		}

		private static DataGridViewCell FindAfterRowCell(DataGridViewCell cell)
		{
			var rows = cell.DataGridView.Rows;
			var count = rows.Count;
			for (var i = cell.RowIndex + 1; i < count; i++) { // 次の行から開始する
				var newCell = GetVisibleRowCell(rows[i], cell);
				if (newCell != null) return newCell;
			}

			return null;
		}

		private static DataGridViewCell GetVisibleRowCell(DataGridViewRow row, DataGridViewCell cell)
		{
			return row.Visible ? GetRowCell(row, cell) : null;
		}

		private static DataGridViewCell GetRowCell(DataGridViewRow row, DataGridViewCell cell)
		{
			return row.Cells[cell.ColumnIndex];
		}

		/// <summary>
		/// <paramref name="row"/> が <c>null</c> の場合は <c>false</c> を返し、それ以外は
		/// <see cref="ScrollIn(DataGridView, int)"/> 処理の実行結果を返します。
		/// </summary>
		/// <param name="dataGridView"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		public static bool ScrollIn(this DataGridView dataGridView, DataGridViewRow row)
		{
			if (row == null) return false;

			return ScrollIn(dataGridView, row.Index);
		}

		/// <summary>
		/// 指定した行がスクロールリストの中に入ってない場合に入るようにスクロールをします。
		/// スクロールリストの中に入っている場合は何も行いません。
		/// <paramref name="dataGridView"/> が <c>null</c> の場合は何も行いません。
		/// </summary>
		/// <param name="dataGridView"></param>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		public static bool ScrollIn(this DataGridView dataGridView, int rowIndex)
		{
			// An empty grid cannot scroll; false means no scrolling happened.
			if ((dataGridView == null) || (dataGridView.Rows.Count <= 0)) return false;

			var firstRowIndex = dataGridView.FirstDisplayedScrollingRowIndex;
			var newFirstRowIndex = rowIndex;

			// FirstDisplayedScrollingRowIndex can be -1 when no row is shown, so it is clamped to
			// 0 through Rows.Count - 1.
			if (firstRowIndex < 0) {
				firstRowIndex = 0;
			}
			if (dataGridView.Rows.Count <= firstRowIndex) {
				firstRowIndex = dataGridView.Rows.Count - 1;
			}

			// Example: top row 10 and target 5 give a new top of 4, one row of margin above the
			// target.
			if (newFirstRowIndex <= firstRowIndex) {
				//
				// firstRowIndex より上の場合
				// 
				// |-----------|
				// | New Head  | < newFirstRowIndex
				// |-----------|
				// | New View  |
				// |           |
				// |-----------| < firstRowIndex
				// | Old View  |
				// |-----------|
				//
				if (newFirstRowIndex > 0) {
					newFirstRowIndex += -1; // スクロールした時の表示を向上させるため、少しズラス。
				}

				// If the chosen top row is hidden, the nearest visible row is used, searching
				// upwards first from column 0 or its nearest visible column.
				if (newFirstRowIndex < firstRowIndex) {
					firstRowIndex = newFirstRowIndex;

					var row = dataGridView.Rows[firstRowIndex];
					if (!row.Visible) {
						firstRowIndex = GetNearVisibleRowCell(GetNearVisibleColumnCell(row.Cells[0]), true).RowIndex;
					}
				}
			} else {
				var displayRowCount = dataGridView.DisplayedRowCount(false);
				// The extra margin row is added only when no row is partly shown and the target is
				// not the last row.
				if ((displayRowCount == dataGridView.DisplayedRowCount(true)) && (newFirstRowIndex < dataGridView.RowCount - 1)) {
					newFirstRowIndex++; // スクロールした時の表示を向上させるため、少しズラス。
				}

				// Example: top 10, 8 rows shown, target 20 becomes 21; 10 + 8 <= 21, so the new
				// top is 21 - 8 + 1 = 14 and row 21 is the last one shown.
				if (firstRowIndex + displayRowCount <= newFirstRowIndex) {
					//
					// firstRowIndex より下の場合
					//
					// |-----------|
					// | Old View  |
					// |-----------| < firstRowIndex
					// | New View  |
					// |           |
					// |-----------|
					// | New Tail  | < newFirstRowIndex
					// |-----------|
					//
					firstRowIndex = newFirstRowIndex - displayRowCount + 1;

					var row = dataGridView.Rows[firstRowIndex];
					if (!row.Visible) {
						firstRowIndex = GetNearVisibleRowCell(GetNearVisibleColumnCell(row.Cells[0]), false).RowIndex;
					}
				}
			}

			// Returns true only when the first displayed row actually changes.
			if (dataGridView.FirstDisplayedScrollingRowIndex == firstRowIndex) return false;

			dataGridView.FirstDisplayedScrollingRowIndex = firstRowIndex;
			return true;
		}

		public static string ToString(DataGridViewColumn column)
		{
			// Produces, for example, DataGridViewEnabledButtonColumn { Name=Run, Index=3 }, with
			// the index formatted in the current culture.
			return string.Format(
				"{0} {{ Name={1}, Index={2} }}",
				column.GetType().Name,
				column.Name,
				column.Index.ToString(CultureInfo.CurrentCulture));
		}

		public static string ToString(DataGridViewCell cell)
		{
			return string.Format(
				"{0} {{ ColumnIndex={1}, RowIndex={2} }}",
				cell.GetType().Name,
				cell.ColumnIndex.ToString(CultureInfo.CurrentCulture),
				cell.RowIndex.ToString(CultureInfo.CurrentCulture));
		}
	}
}
