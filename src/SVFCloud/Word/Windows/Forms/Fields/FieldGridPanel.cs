/*
 * Shows field list items in a data-bound grid and lets the user check, select, filter, freeze and
 * reorder them. SetItems and AddItems wrap each FieldListItem in a FieldGridItem and insert it
 * into the BindingList2 that serves as the grid's DataSource. Changes to that list restyle the
 * affected rows and are raised as ItemsChanged, while grid selection and check-column changes are
 * raised as SelectionChanged and CheckedChanged. All three events go through a shared suspend
 * counter, so work done between SuspendChanged and ResumeChanged, or inside ChangeItems, ends with
 * at most one event of each kind. The context menu is rebuilt from column-supplied menus on each
 * opening and reverted when it closes.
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
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.Properties;
using SVFCloud.Word.Windows.Forms.Fields.Columns;

namespace SVFCloud.Word.Windows.Forms.Fields {
	public partial class FieldGridPanel : BaseUserControl {

		/// <summary>
		/// Each member maps to one designer column through CreateColumns; the fill column has no
		/// member, so the Columns property can neither report nor remove it.
		/// </summary>
		public enum ColumnType {
			Check,
			Kind,
			Label,
			Name,
			PathLabel,
			Path,
			DataType,
			Listed
		}

		/// <summary>
		/// Selection colors equal the normal colors, so a frozen row looks the same whether or not
		/// it is selected.
		/// </summary>
		private static readonly DataGridViewCellStyle FREEZE_STYLE = new DataGridViewCellStyle() {
			BackColor = SystemColors.ControlDark,
			ForeColor = SystemColors.ControlLightLight,
			SelectionBackColor = SystemColors.ControlDark,
			SelectionForeColor = SystemColors.ControlLightLight
		};

		#region member

		/// <summary>
		/// Nesting depth of SuspendChanged; the next three counters record events swallowed while
		/// it is above zero and are only tested for being positive on resume.
		/// </summary>
		private int changedSuspendCount;
		private int selectionChangedCount;
		private int checkedChangedCount;
		private int itemChangedCount;
		/// <summary>
		/// Cached number of checked rows; -1 means unknown, and GetCheckedCount then recounts.
		/// </summary>
		private int checkedCount;
		/// <summary>
		/// Set by SetFilter; UpdateButtons keeps the move buttons disabled while it is true.
		/// </summary>
		private bool filterActive;

		private Dictionary<ColumnType, DataGridViewColumn> columns;

		/// <summary>
		/// The map holds the designer's column instances, so a column removed through the Columns
		/// setter can be put back later.
		/// </summary>
		private Dictionary<ColumnType, DataGridViewColumn> CreateColumns() {
			return new Dictionary<ColumnType, DataGridViewColumn>() {
				{ ColumnType.Check, checkColumn },
				{ ColumnType.Kind, kindColumn },
				{ ColumnType.Label, labelColumn },
				{ ColumnType.Name, nameColumn },
				{ ColumnType.PathLabel, pathLabelColumn },
				{ ColumnType.Path, pathColumn },
				{ ColumnType.DataType, dataTypeColumn },
				{ ColumnType.Listed, listedColumn }
			};
		}

		#endregion

		#region event

		public event ListChangedEventHandler ItemsChanged;

		public event EventHandler SelectionChanged;

		public event EventHandler CheckedChanged;

		#endregion

		#region property

		[Browsable(false)]
		public IEnumerable<FieldListItem> Items => GetBindingList().Select(GetListItem);

		[Browsable(false)]
		public IEnumerable<FieldGridItem> GridItems => GetBindingList();

		/// <summary>
		/// The getter lists the grid's columns in display order without the fill column. It throws
		/// ArgumentException if the grid holds a column that is missing from the map.
		/// </summary>
		[Category("Appearance")]
		public ColumnType[] Columns {
			get => fieldGridView.Columns
				.Cast<DataGridViewColumn>()
				.Where(c => c != fillColumn)
				.Select(ToColumnType)
				.ToArray();
			// A null value is ignored. The fill column is always appended last, so setting { Name,
			// Check } yields name, check, fill.
			set {
				// ToArrayで評価しないとClearでColumn.DataGridViewがnullになり落ちる
				var cols = value?.Select(FromColumnType).ToArray();
				if (cols is null) {
					return;
				}
				fieldGridView.Columns.Clear();
				fieldGridView.Columns.AddRange(cols);
				fieldGridView.Columns.Add(fillColumn);
			}
		}

		[Category("Behavior"), DefaultValue(true)]
		public bool MultiSelect {
			get => fieldGridView.MultiSelect;
			set => fieldGridView.MultiSelect = value;
		}

		[Category("Appearance"), DefaultValue(true)]
		public bool ItemMoveSupport {
			get => moveButtonPanel.Visible;
			set => moveButtonPanel.Visible = value;
		}

		#endregion

		/// <summary>
		/// AutoGenerateColumns is turned off before DataSource is assigned, so binding adds no
		/// columns of its own for FieldGridItem properties. The direct call to
		/// this_SelectionChanged disables the move buttons while nothing is selected yet.
		/// </summary>
		public FieldGridPanel() {
			InitializeComponent();

			fieldGridView.AutoGenerateColumns = false;

			fieldGridView.DataSource = new BindingList2<FieldGridItem>();
			GetBindingList().ListChanged += bindlingList_ListChanged;

			ItemsChanged += this_ItemsChanged;
			SelectionChanged += this_SelectionChanged;
			this_SelectionChanged(this, EventArgs.Empty);
		}

		#region method

		public int GetItemCount() {
			return GetBindingList().Count;
		}

		/// <summary>
		/// Clearing the current cell first makes AddItems append at the end rather than after a
		/// row. Clear also resets the cached checked count to zero. Returns the number of items
		/// added.
		/// </summary>
		public int SetItems(params FieldListItem[] items) {
			using (ControlExtensions.Lock(fieldGridView.SuspendLayout, fieldGridView.ResumeLayout))
			using (GetBindingList().ListChangedLock()) {
				fieldGridView.CurrentCell = null;
				Clear();
				return AddItems(items);
			}
		}

		public int AddItems(params FieldListItem[] items) {
			return AddItems((IEnumerable<FieldListItem>)items);
		}

		/// <summary>
		/// New items go right after the current row, or at the end if there is none, in the given
		/// order: with the current row at 2, three new items land at 3, 4 and 5. An item whose
		/// Value equals that of an item already in the list is skipped, including one inserted
		/// earlier in the same call.
		/// </summary>
		public int AddItems(IEnumerable<FieldListItem> items) {
			if (items is null) {
				return 0;
			}
			var list = GetBindingList();
			int index = list.Count;
			if (fieldGridView.CurrentCell != null) {
				index = fieldGridView.CurrentCell.RowIndex + 1;
			}

			int count = 0;
			foreach (var item in items) {
				if (list.Any(i => GetListItem(i).Value == item.Value)) {
					continue;
				}
				list.Insert(index + count, CreateGridItem(item));
				count++;
			}

			return count;
		}

		/// <summary>
		/// The cached count is adjusted before removal, because afterwards the row and its checked
		/// state are gone.
		/// </summary>
		public void RemoveItemAt(int index) {
			if (IsCheckedAt(index)) {
				DecrementCheckedCount();
			}
			GetBindingList().RemoveAt(index);
		}

		/// <summary>
		/// Indices are removed from highest to lowest so each removal leaves lower indices still
		/// pending unchanged: {3, 1} removes row 3, then row 1. If the current row was selected
		/// beforehand and the row that becomes current is not, that row is selected so the
		/// selection does not end up empty.
		/// </summary>
		public void RemoveItemsIndices(params int[] indices) {
			if (indices is null || indices.Length == 0) {
				return;
			}
			var address = fieldGridView.CurrentCellAddress;
			var currentRowWasSelected = address.Y >= 0 && (fieldGridView.Rows.GetRowState(address.Y) & DataGridViewElementStates.Selected) != 0;
			SuspendChanged();
			try {
				var list = indices.ToList();
				list.Sort();
				list.Reverse();
				list.ForEach(index => RemoveItemAt(index));
				if (currentRowWasSelected) {
					var curAddress = fieldGridView.CurrentCellAddress;
					if (curAddress.X >= 0 && curAddress.Y >= 0 && (fieldGridView.Rows.GetRowState(curAddress.Y) & DataGridViewElementStates.Selected) is 0) {
						fieldGridView.CurrentCell.Selected = true;
					}
				}
			} finally {
				ResumeChanged();
			}
		}

		/// <summary>
		/// No rows remain, so the checked count is known to be zero.
		/// </summary>
		public void Clear() {
			GetBindingList().Clear();
			checkedCount = 0;
		}

		public int GetSelectedItemCount() {
			return fieldGridView.SelectedRows.Count;
		}

		public int[] GetSelectedIndices() {
			return GetSelectedRows().Select(row => row.Index).ToArray();
		}

		public FieldListItem[] GetSelectedItems() {
			return GetSelectedRows().Select(GetListItem).ToArray();
		}

		public bool IsCheckedAt(int index) {
			return checkColumn.IsChecked(fieldGridView.Rows[index]);
		}

		public void SetCheckedAt(int index, bool selected) {
			checkColumn.SetChecked(fieldGridView.Rows[index], selected);
		}

		public int GetCheckedItemCount() {
			return GetCheckedCount();
		}

		public int[] GetCheckedIndices() {
			return checkColumn.GetCheckedRows().Select(row => row.Index).ToArray();
		}

		/// <summary>
		/// Does nothing when the check column is not in the grid. Every row is checked if its index
		/// is listed and unchecked otherwise. ChangeItems collapses the per-row check notifications
		/// into a single CheckedChanged.
		/// </summary>
		public void SetCheckedIndices(params int[] indices) {
			if (!CheckedSupport()) {
				return;
			}
			ChangeItems(() => {
				var indicesSet = new HashSet<int>(indices);
				fieldGridView.Rows.ToEnumerable().ForEach(row => checkColumn.SetChecked(row, indicesSet.Contains(row.Index)));
			});
		}

		public FieldListItem[] GetCheckedItems() {
			return checkColumn.GetCheckedRows().Select(GetGridItem).Select(item => item.Item).ToArray();
		}

		public void SetFreezeAt(int index, bool freeze) {
			var row = fieldGridView.Rows[index];
			GetGridItem(row).Freezed = freeze;
		}

		/// <summary>
		/// Rows whose index is not listed are unfrozen.
		/// </summary>
		public void SetFreezeIndices(params int[] indices) {
			var indicesSet = new HashSet<int>(indices);
			fieldGridView.Rows.ToEnumerable().ForEach(row => GetGridItem(row).Freezed = indicesSet.Contains(row.Index));
		}

		public void SetFilter(string text) {
			using (ControlExtensions.Lock(fieldGridView.SuspendLayout, fieldGridView.ResumeLayout)) {
				SetFilter(fieldGridView, text, GetFilteredColumns());
			}
		}

		public void ResizeColumns() {
			fieldGridView.ResizeColumns(DataGridViewAutoSizeColumnsMode.Fill);
		}

		/// <summary>
		/// Also suspends the grid and the move button panel; ResumeLayout resumes all three.
		/// </summary>
		public void SuspendLayout() {
			base.SuspendLayout();
			fieldGridView.SuspendLayout();
			moveButtonPanel.SuspendLayout();
		}

		public void ResumeLayout() {
			ResumeLayout(true);
		}

		public void ResumeLayout(bool performLayout) {
			fieldGridView.ResumeLayout(performLayout);
			moveButtonPanel.ResumeLayout(performLayout);
			base.ResumeLayout(performLayout);
		}

		/// <summary>
		/// Only the outermost call clears the counters, so just the events swallowed during this
		/// suspension are replayed.
		/// </summary>
		public void SuspendChanged() {
			if (IncrementChangedCount()) {
				ResetChangedCount();
			}
		}

		/// <summary>
		/// <see cref="SuspendChanged"/>での抑制を解除する。
		/// </summary>
		/// <param name="performChanged">trueの場合、抑制されていたChangedイベントをまとめて発生させる。</param>
		public void ResumeChanged(bool performChanged = true) {
			// The finally clears the counters once no suspension remains, even if a handler throws
			// during the replay. A call without a matching SuspendChanged fires nothing.
			try {
				if (DecrementChangedCount()) {
					if (performChanged) {
						FireResumeChangedEvents();
					}
				}
			} finally {
				if (!IsSuspendChanged()) {
					ResetChangedCount();
				}
			}
		}

		public bool IsSuspendChanged() {
			return changedSuspendCount > 0;
		}

		protected DataGridViewColumn[] GetFilteredColumns() {
			return new DataGridViewColumn[] {
				nameColumn,
				labelColumn,
				pathColumn,
				pathLabelColumn
			};
		}

		/// <summary>
		/// Null or empty text, or no columns, clears the filter and shows every row. Otherwise a
		/// row stays visible if any listed column that is still in the grid has a formatted value
		/// containing the text, ignoring case under the current culture; "id" matches "AccountId".
		/// A column whose formatted value is not a string counts as a match. If none of the columns
		/// is in the grid, every row is hidden.
		/// </summary>
		protected void SetFilter(DataGridView dataGridView, string text, params DataGridViewColumn[] columns) {
			bool filtered = !string.IsNullOrEmpty(text) && columns != null && columns.Length > 0;
			filterActive = filtered;

			moveButtonPanel.GetAllControls(true).ForEach(control => control.Enabled = !filtered);

			if (!filtered) {
				dataGridView.ChangeRowsVisible(null, true);
				return;
			}

			var newColumns = columns.Where(column => column.DataGridView != null).ToArray();
			dataGridView.ChangeRowsVisible(row => {
				var cells = row.Cells;
				return newColumns.Any(column => {
					var cell = cells[column.Index];
					if (cell.FormattedValueType != typeof(string)) {
						return true;
					}
					string val = (string)cell.FormattedValue ?? string.Empty;
					return val.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
				});
			}, true);
		}

		protected void ResetChangedCount() {
			selectionChangedCount = 0;
			itemChangedCount = 0;
			checkedChangedCount = 0;
		}

		/// <summary>
		/// The individual item changes are not kept, so they are replayed as a single Reset with
		/// index -1. Items are raised first, then selection, then checked.
		/// </summary>
		protected void FireResumeChangedEvents() {
			if (itemChangedCount > 0) {
				FireItemChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
			if (selectionChangedCount > 0) {
				FireSelectionChanged(EventArgs.Empty);
			}
			if (checkedChangedCount > 0) {
				FireCheckedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns true only on the step from zero to one, meaning the outermost suspension.
		/// </summary>
		protected bool IncrementChangedCount() {
			changedSuspendCount++;
			return changedSuspendCount == 1;
		}

		/// <summary>
		/// Returns true only on the step from one to zero. At zero it stays at zero and returns
		/// false.
		/// </summary>
		protected bool DecrementChangedCount() {
			if (changedSuspendCount > 0) {
				changedSuspendCount--;
				if (!IsSuspendChanged()) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// While suspended, the event is only counted; FireResumeChangedEvents raises it later. The
		/// selection and checked variants below work the same way.
		/// </summary>
		protected void FireItemChanged(ListChangedEventArgs e) {
			if (IsSuspendChanged()) {
				itemChangedCount++;
				return;
			}
			OnItemChanged(e);
		}

		protected void OnItemChanged(ListChangedEventArgs e) {
			if (ItemsChanged != null) {
				ItemsChanged(this, e);
			}
		}

		protected void FireSelectionChanged(EventArgs e) {
			if (IsSuspendChanged()) {
				selectionChangedCount++;
				return;
			}
			OnSelectionChanged(e);
		}

		protected void OnSelectionChanged(EventArgs e) {
			SelectionChanged?.Invoke(this, e);
		}

		protected void FireCheckedChanged(EventArgs e) {
			if (IsSuspendChanged()) {
				checkedChangedCount++;
				return;
			}
			OnCheckedChanged(e);
		}

		protected void OnCheckedChanged(EventArgs e) {
			CheckedChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Returns null for a row whose bound item is not a FieldGridItem.
		/// </summary>
		protected FieldGridItem GetGridItem(DataGridViewRow row) {
			if (row is null) {
				return null;
			}
			return row.DataBoundItem as FieldGridItem;
		}

		protected FieldListItem GetListItem(DataGridViewRow row) {
			return row is null ? null : GetListItem(GetGridItem(row));
		}

		protected FieldListItem GetListItem(FieldGridItem item) {
			return item?.Item;
		}

		private FieldGridItem CreateGridItem(FieldListItem item) {
			return FieldGridItem.Create(item);
		}

		/// <summary>
		/// The check column counts as present only while it belongs to the grid; the Columns setter
		/// can remove it.
		/// </summary>
		protected bool CheckedSupport() {
			return checkColumn.DataGridView != null;
		}

		/// <summary>
		/// Recounts the rows only when the cache is unknown and stores the result, so later calls
		/// reuse it.
		/// </summary>
		protected int GetCheckedCount() {
			if (checkedCount < 0) {
				checkedCount = checkColumn.GetCheckedRows().Count();
			}
			return checkedCount;
		}

		protected void UnknownCheckedCount() {
			checkedCount = -1;
		}

		/// <summary>
		/// While the count is unknown it is left alone, since the next GetCheckedCount recounts
		/// anyway.
		/// </summary>
		protected void IncrementCheckedCount() {
			if (checkedCount < 0) {
				return;
			}
			++checkedCount;
		}

		protected void DecrementCheckedCount() {
			if (checkedCount < 0) {
				return;
			}
			--checkedCount;
		}

		/// <summary>
		/// Runs the action with grid layout suspended and between SuspendChanged and ResumeChanged,
		/// so many row updates end with at most one event of each kind.
		/// </summary>
		protected void ChangeItems(Action action) {
			using (ControlExtensions.Lock(fieldGridView.SuspendLayout, fieldGridView.ResumeLayout))
			using (ControlExtensions.Lock(SuspendChanged, () => ResumeChanged())) {
				action();
			}
		}

		protected void SwitchSelectedItems() {
			ChangeItems(() => {
				GetRows().ForEach(row => row.Selected = !row.Selected);
			});
		}

		protected void SetSelectAllItems(bool selected) {
			ChangeItems(() => {
				GetRows().ForEach(row => row.Selected = selected);
			});
		}

		private Dictionary<ColumnType, DataGridViewColumn> GetColumns() {
			columns ??= CreateColumns();
			return columns;
		}

		/// <summary>
		/// Searches the map by column instance and throws for any column it does not hold, the fill
		/// column included.
		/// </summary>
		private ColumnType ToColumnType(DataGridViewColumn column) {
			foreach (var pair in GetColumns()) {
				if (pair.Value == column) {
					return pair.Key;
				}
			}
			throw new ArgumentException($"Unknown column: {column}");
		}

		private DataGridViewColumn FromColumnType(ColumnType columnType) {
			return GetColumns()[columnType];
		}

		private BindingList2<FieldGridItem> GetBindingList() {
			return fieldGridView.DataSource as BindingList2<FieldGridItem>;
		}

		private IEnumerable<DataGridViewRow> GetRows() {
			return fieldGridView.Rows.ToEnumerable();
		}

		private IEnumerable<DataGridViewRow> GetSelectedRows() {
			return fieldGridView.SelectedRows.ToEnumerable();
		}

		/// <summary>
		/// Indices are sorted ascending for upward moves and descending for downward ones, so the
		/// row nearest the target edge moves first and the rest stack up behind it.
		/// </summary>
		private void MoveSelectedItems(DataGridView2 gridView, int offset) {
			if (offset == 0) {
				return;
			}

			var selectedIndices = gridView.SelectedRows.ToEnumerable().Where(row => row.Selected).Select(row => row.Index).ToList();
			if (selectedIndices.Count <= 0) {
				return;
			}
			selectedIndices.Sort();
			if (offset > 0) {
				selectedIndices.Reverse();
			}
			ChangeItems(() => MoveSelectedItemsImpl(gridView, selectedIndices, offset));
		}

		/// <summary>
		/// Each destination is clamped to [min, max], and the bound then shrinks past it, so later
		/// rows stop next to earlier ones. For example, with 5 rows, selected 1 and 3 and offset
		/// -5: row 1 clamps to 0 and min becomes 1, then row 3 goes to 1 and min becomes 2. The
		/// current cell follows its row only if that row itself was moved. The moved rows are
		/// reselected, and the grid scrolls to the first one.
		/// </summary>
		private void MoveSelectedItemsImpl(DataGridView gridView, List<int> selectedIndices, int offset) {
			var current = new Point(-1, -1);
			if (gridView.CurrentCell is not null) {
				current.X = gridView.CurrentCell.ColumnIndex;
				current.Y = gridView.CurrentCell.RowIndex;
			}
			gridView.CurrentCell = null;
			gridView.ClearSelection();

			var items = GetBindingList();
			int min = 0;
			int max = items.Count - 1;
			var selected = selectedIndices.Select(index => {
				_ = items[index];
				var dst = index + offset;
				if (dst < min) {
					dst = min;
				}
				if (max < dst) {
					dst = max;
				}
				if (index != dst) {
					items.MoveAt(index, dst);
					if (index == current.Y) {
						current.Y = dst;
					}
				}
				if (offset > 0) {
					max = dst - 1;
				} else {
					min = dst + 1;
				}
				return dst;
			}).ToList();

			if (current.Y >= 0) {
				gridView.CurrentCell = gridView.Rows[current.Y].Cells[current.X];
			}
			selected.ForEach(index => {
				gridView.Rows[index].Selected = true;
			});
			gridView.ScrollIn(selected[0]);
		}

		/// <summary>
		/// The move buttons are enabled only when rows are selected and no filter is active.
		/// </summary>
		private void UpdateButtons() {
			bool moveable = !filterActive && GetSelectedItemCount() > 0;
			moveButtonPanel.GetAllChildren().ForEach(c => c.Enabled = moveable);
		}

		/// <summary>
		/// The row's read-only state is what fieldGridView_CellPainting tests to apply
		/// FREEZE_STYLE.
		/// </summary>
		private void UpdateRowStyle(DataGridViewRow row) {
			row.ReadOnly = GetGridItem(row).Freezed;
		}

		private void UpdateAllRowStyle() {
			foreach (DataGridViewRow row in fieldGridView.Rows) {
				UpdateRowStyle(row);
			}
		}

		/// <summary>
		/// <paramref name="column"/>のコンテキストメニューを取得する。
		/// <para><see cref="IFieldGridToolStripProvider"/>を実装しない等でコンテキストメニューがない場合はnullが返される。</para>
		/// </summary>
		private ToolStrip CreateMenu(DataGridViewColumn column, FieldGridItem[] selectedItems) {
			if (column is IFieldGridToolStripProvider provider) {
				return provider.GetToolStrip(selectedItems);
			}
			return null;
		}

		/// <summary>
		/// The select, unselect and switch items appear only in multi-select mode. Each column that
		/// implements IFieldGridToolStripProvider supplies a menu for the selected items, and each
		/// menu is merged in turn. A separator strip is merged before any menu with at least two
		/// available items, unless the last available item is already a separator. Returns false,
		/// after reverting the merges, when nothing would be visible.
		/// </summary>
		private bool FillContextMenu(ContextMenuStrip contextMenu) {
			switchSelectMenuItem.Available = MultiSelect;
			selectAllMenuItem.Available = MultiSelect;
			unselectAllMenuItem.Available = MultiSelect;
			if (!HasAvailableItem(contextMenu.Items)) {
				fieldGridViewMenuSeparator.Available = false;
			}

			var selectedItems = GetSelectedRows().Select(GetGridItem).ToArray();

			ToolStrip[] menus = fieldGridView.Columns.ToEnumerable()
				.Select(column => CreateMenu(column, selectedItems))
				.Where(menu => menu != null)
				.ToArray();
			if (menus.Length > 0) {
				foreach (var menu in menus) {
					if (HasAvailableItem(menu.Items, 2)) {
						if (GetLastAvailableItem(contextMenu.Items) is not ToolStripSeparator) {
							using var sepParent = CreateSeparatorStrip();
							ToolStripManager.Merge(sepParent, contextMenu);
							sepParent.ItemAdded += (sender, e) => e.Item.Dispose();
						}
					}
					ToolStripManager.Merge(menu, contextMenu);
				}
			} else {
				fieldGridViewMenuSeparator.Available = false;
			}
			if (!HasAvailableItem(contextMenu.Items)) {
				CleanContextMenu(contextMenu);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs when the menu closes and when an opening is cancelled, so each opening starts from
		/// the designer's items.
		/// </summary>
		private void CleanContextMenu(ContextMenuStrip contextMenu) {
			var items = contextMenu.Items;
			ToolStripManager.RevertMerge(contextMenu);
			// MergeだとAvailableが無視されるのに対し、RevertMergeだと無視されない。
			// そのため、Mergeする時はAvailableを設定して非表示を試みるが、RevertMerge後はこれをtrueにしておく。
			items.ToEnumerable().ForEach(item => {
				item.Available = true;
				item.Enabled = true;
			});
		}

		/// <summary>
		/// Scans from the end and returns as soon as count available items are found; a count of
		/// zero or less is always true.
		/// </summary>
		private bool HasAvailableItem(ToolStripItemCollection items, int count = 1) {
			if (count <= 0) {
				return true;
			}
			int hit = 0;
			for (int index = items.Count - 1; index >= 0; --index) {
				if (items[index].Available) {
					hit++;
					if (hit >= count) {
						return true;
					}
				}
			}
			return false;
		}

		private int GetAvailableItemCount(ToolStripItemCollection items) {
			int hit = 0;
			for (int index = items.Count - 1; index >= 0; --index) {
				if (items[index].Available) {
					hit++;
				}
			}
			return hit;
		}

		private ToolStripItem GetLastAvailableItem(ToolStripItemCollection items) {
			int index = GetLastAvailableIndex(items);
			if (index < 0) {
				return null;
			}
			return items[index];
		}

		/// <summary>
		/// Returns -1 when no item is available.
		/// </summary>
		private int GetLastAvailableIndex(ToolStripItemCollection items) {
			for (int index = items.Count - 1; index >= 0; --index) {
				if (items[index].Available) {
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// ToolStripManager.Merge takes a whole ToolStrip, so the separator is wrapped in a
		/// throwaway strip that the caller disposes after merging.
		/// </summary>
		private ToolStrip CreateSeparatorStrip() {
			return new ContextMenuStrip() {
				Items = { new ToolStripSeparator() },
			};
		}

		#endregion

		#region this

		private void this_Load(object sender, EventArgs e) {
			fieldGridView.ResizeColumns(DataGridViewAutoSizeColumnsMode.Fill);
		}

		private void this_SelectionChanged(object sender, EventArgs e) {
			UpdateButtons();
		}

		private void this_ItemsChanged(object sender, ListChangedEventArgs e) {
			var type = e.ListChangedType;
		}

		#endregion

		#region event

		#region moveButtonPanel

		/// <summary>
		/// An offset of RowCount is large enough that clamping pins the selected rows at the edge.
		/// The bottom button uses the positive RowCount.
		/// </summary>
		private void moveTopButton_Click(object sender, EventArgs e) {
			MoveSelectedItems(fieldGridView, -fieldGridView.RowCount);
		}

		private void moveUpButton_Click(object sender, EventArgs e) {
			MoveSelectedItems(fieldGridView, -1);
		}

		private void moveDownButton_Click(object sender, EventArgs e) {
			MoveSelectedItems(fieldGridView, 1);
		}

		private void moveBottomButton_Click(object sender, EventArgs e) {
			MoveSelectedItems(fieldGridView, fieldGridView.RowCount);
		}

		#endregion

		#region fieldGridView

		private void fieldGridView_SelectionChanged(object sender, EventArgs e) {
			FireSelectionChanged(e);
		}

		/// <summary>
		/// Space on any data column other than the check column and listed column toggles the
		/// current row's check. It does nothing when the check column is not in the grid.
		/// </summary>
		private void fieldGridView_KeyUp(object sender, KeyEventArgs e) {
			if (e.KeyData == Keys.Space && CheckedSupport()) {
				var cell = fieldGridView.CurrentCell;
				if (cell != null && cell.ColumnIndex >= 0 && cell.RowIndex >= 0) {
					if (cell.ColumnIndex == kindColumn.Index ||
						cell.ColumnIndex == nameColumn.Index ||
						cell.ColumnIndex == labelColumn.Index ||
						cell.ColumnIndex == pathColumn.Index ||
						cell.ColumnIndex == pathLabelColumn.Index ||
						cell.ColumnIndex == dataTypeColumn.Index) {
						var row = cell.OwningRow;
						checkColumn.SetChecked(row, !checkColumn.IsChecked(row));
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Restyles only the rows that are affected: all rows on Reset, both rows on a move, and
		/// the new index on an add or change. Deletions need no restyle. The change is then raised,
		/// or only counted while suspended.
		/// </summary>
		private void bindlingList_ListChanged(object sender, ListChangedEventArgs e) {
			switch (e.ListChangedType) {
			case ListChangedType.Reset:
				UpdateAllRowStyle();
				break;
			case ListChangedType.ItemMoved:
				UpdateRowStyle(fieldGridView.Rows[e.OldIndex]);
				UpdateRowStyle(fieldGridView.Rows[e.NewIndex]);
				break;
			case ListChangedType.ItemAdded:
			case ListChangedType.ItemChanged:
				UpdateRowStyle(fieldGridView.Rows[e.NewIndex]);
				break;
			case ListChangedType.PropertyDescriptorAdded:
				break;
			case ListChangedType.PropertyDescriptorDeleted:
				break;
			case ListChangedType.PropertyDescriptorChanged:
				break;
			}
			FireItemChanged(e);
		}

		/// <summary>
		/// Row index -1 is the header row and is skipped. Read-only rows are the frozen ones marked
		/// by UpdateRowStyle.
		/// </summary>
		private void fieldGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			if (e.RowIndex >= 0 && (fieldGridView.Rows.GetRowState(e.RowIndex) & DataGridViewElementStates.ReadOnly) != 0) {
				e.CellStyle.ApplyStyle(FREEZE_STYLE);
			}
		}

		#region fieldGridViewContextMenuStrip

		/// <summary>
		/// Cancelling when FillContextMenu finds nothing visible keeps an empty menu from
		/// appearing.
		/// </summary>
		private void fieldGridViewContextMenuStrip_Opening(object sender, CancelEventArgs e) {
			var contextMenu = (ContextMenuStrip)sender;
			e.Cancel = !FillContextMenu(contextMenu);
		}

		private void fieldGridViewContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem == switchSelectMenuItem) {
				SwitchSelectedItems();
				return;
			}
			if (e.ClickedItem == selectAllMenuItem) {
				SetSelectAllItems(true);
				return;
			}
			if (e.ClickedItem == unselectAllMenuItem) {
				SetSelectAllItems(false);
				return;
			}
		}

		private void fieldGridViewContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
			var contextMenu = (ContextMenuStrip)sender;
			CleanContextMenu(contextMenu);
		}

		#endregion

		#endregion

		#region checkColumn

		/// <summary>
		/// An ItemChanged reads the row's new state to adjust the cached count by one. Every
		/// notification raises CheckedChanged, or counts it while suspended.
		/// </summary>
		private void checkColumn_CheckChanged(object sender, ListChangedEventArgs e) {
			switch (e.ListChangedType) {
			case ListChangedType.Reset:
				// dataSourceの中味が置換えられた場合はunknown
				UnknownCheckedCount();
				break;
			case ListChangedType.ItemChanged:
				if (checkColumn.IsChecked(fieldGridView.Rows[e.NewIndex])) {
					IncrementCheckedCount();
				} else {
					DecrementCheckedCount();
				}
				break;
			}
			FireCheckedChanged(EventArgs.Empty);
		}

		#endregion

		#endregion
	}
}
