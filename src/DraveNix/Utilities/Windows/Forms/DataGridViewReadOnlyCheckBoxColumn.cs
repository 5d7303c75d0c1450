/*
 * A check box column whose cells come from DataGridViewReadOnlyCheckBoxCell and which can commit
 * edits as soon as a cell turns dirty. Whenever the column is moved to another grid,
 * OnDataGridViewChanged calls SetDataGridView. That unsubscribes the dirty-state handler from the
 * remembered grid and subscribes it on the new one, so at most one grid is hooked at a time. When
 * SyncEditing is on and the dirty cell is in this column, CommitEdit pushes the value to the grid.
 * It re-enters edit mode if committing ended it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// 値を編集することができない<see cref="DataGridViewCheckBoxColumn"/>の列を表す。
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="DataGridViewCheckBoxCell"/>を継承する<see cref="DataGridViewReadOnlyCheckBoxCell"/>を<see cref="CellTemplate"/>に設定する以外は <see cref="DataGridViewCheckBoxColumn"/> とほとんど同じです。
	/// 値のみになっているデータグリッドビューにて使用してくてください。
	/// </para>
	/// </remarks>
	public class DataGridViewReadOnlyCheckBoxColumn : DataGridViewCheckBoxColumn
	{
		#region フィールド
		/// <summary>
		/// The grid currently carrying the CurrentCellDirtyStateChanged subscription; null when the
		/// column belongs to no grid.
		/// </summary>
		private DataGridView dataGridView;
		#endregion

		#region プロパティ

		/// <summary>
		/// 編集モードで変更されたとき、すぐさま変更を反映させるかどうかを取得、設定する。
		/// </summary>
		[BehaviorWinFormsCategory]
		[Description("編集モードで変更されたとき、すぐさま変更を反映させるかどうかを定義する。")]
		[DefaultValue(false)]
		public bool SyncEditing { get; set; }
		#endregion

		#region ctor

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DataGridViewReadOnlyCheckBoxColumn()
			: this(new DataGridViewReadOnlyCheckBoxCell())
		{
		}

		/// <summary>
		/// The base constructor installs its own check box template first; this assignment replaces
		/// it with the read-only cell.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DataGridViewReadOnlyCheckBoxColumn(DataGridViewReadOnlyCheckBoxCell cellTemplate)
			: base()
		{
			this.CellTemplate = cellTemplate;
		}
		#endregion

		#region メソッドオーバーライド

		#region DataGridViewCheckBoxColumn オーバーライド

		protected override void OnDataGridViewChanged()
		{
			// The base runs first, so this.DataGridView already holds the new grid, or null after
			// removal.
			base.OnDataGridViewChanged();

			SetDataGridView(this.DataGridView);
		}
		#endregion
		#endregion

		#region メソッド

		private void SetDataGridView(DataGridView value)
		{
			// 変更がなければ処理しない。
			if (dataGridView == value)
			{
				return;
			}

			// Detach must use the old field value before it is overwritten, or the handler would
			// stay attached to the previous grid.
			DetachDataGridView(dataGridView);
			dataGridView = value;
			AttachDataGridView(value);
		}

		/// <summary>
		/// <see cref="DataGridView"/>と紐づけることを定義する。
		/// イベントの購読などでよく使用する。
		/// </summary>
		/// <param name="dataGridView">紐づける対象の<see cref="DataGridView"/>。</param>
		protected virtual void AttachDataGridView(DataGridView dataGridView)
		{
			if (dataGridView == null)
			{
				return;
			}

			dataGridView.CurrentCellDirtyStateChanged += this.dataGridView_CurrentCellDirtyStateChanged;
		}

		/// <summary>
		/// <see cref="DataGridView"/>との結びつきを切ることを定義する。
		/// <see cref="AttachDataGridView(DataGridView)"/>で行った設定を解除する場合に使用する。
		/// </summary>
		/// <param name="dataGridView">解除する対象の<see cref="DataGridView"/>。</param>
		protected virtual void DetachDataGridView(DataGridView dataGridView)
		{
			if (dataGridView == null)
			{
				return;
			}

			dataGridView.CurrentCellDirtyStateChanged -= this.dataGridView_CurrentCellDirtyStateChanged;
		}

		/// <summary>
		/// 編集中の内容を<see cref="DataGridView.CommitEdit(DataGridViewDataErrorContexts)"/>で確定する。
		/// 確定後に編集モードが解除されている場合は、<see cref="DataGridView.BeginEdit(bool)"/>で再び編集モードにする。
		/// </summary>
		/// <param name="dataGridView">処理する<see cref="DataGridView"/>。</param>
		protected virtual void CommitEdit(DataGridView dataGridView)
		{
			// Nothing to commit when the current cell is not in edit mode.
			if (!dataGridView.IsCurrentCellInEditMode)
			{
				return;
			}

			// 編集内容を確定する。
			dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
			// Committing can end editing. BeginEdit(true) restores edit mode with the content
			// selected, so later changes raise dirty notifications again.
			if (!dataGridView.IsCurrentCellInEditMode)
			{
				// 編集モードにする。
				dataGridView.BeginEdit(true);
			}
		}
		#endregion

		#region イベント通知メソッド

		private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			var dataGridView = this.DataGridView;
			if (this.SyncEditing && dataGridView != null)
			{
				// Only reacts to the current cell of this column. For example, with Index 2, a
				// current cell at X=2 commits and X=3 is ignored.
				if (dataGridView.CurrentCellAddress.X == this.Index)
				{
					this.CommitEdit(dataGridView);
				}
			}
		}
		#endregion

		#region メソッドオーバーライド

		public override string ToString()
		{
			return DataGridViewExtensions.ToString(this);
		}
		#endregion
	}
}
