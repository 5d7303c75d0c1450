/*
 * A check box cell that ignores user input while it is ReadOnly. It drops content clicks and
 * double-clicks, key down and up, and mouse down, move and up before the base check box logic can
 * track a press or toggle the value. Each input kind is handled as a pair. The UnsharesRow query
 * returns false, so the grid keeps a shared row instead of unsharing it for an event that will be
 * ignored. The matching On handler then returns early. When the cell is writable, both members
 * simply forward to the base class.
 */
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// ユーザーがチェックボックスのON/OFFを行うことができない値のみの<see cref="DataGridView"/>の<see cref="DataGridViewCheckBoxCell"/>の実装。
	/// </summary>
	/// <remarks>
	/// セルが読み取り専用の場合、クリック、キー、マウスの操作を無視する。
	/// </remarks>
	public class DataGridViewReadOnlyCheckBoxCell : DataGridViewCheckBoxCell
	{

		#region DataGridViewCheckBoxCell オーバーライド

		/// <summary>
		/// Returning false here must stay consistent with OnContentClick doing nothing; otherwise
		/// the row would be unshared for no effect.
		/// </summary>
		protected override bool ContentClickUnsharesRow(DataGridViewCellEventArgs e)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.ContentClickUnsharesRow(e);
		}

		protected override void OnContentClick(DataGridViewCellEventArgs e)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnContentClick(e);
		}

		protected override bool ContentDoubleClickUnsharesRow(DataGridViewCellEventArgs e)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.ContentDoubleClickUnsharesRow(e);
		}

		protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnContentDoubleClick(e);
		}

		protected override bool KeyDownUnsharesRow(KeyEventArgs e, int rowIndex)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.KeyDownUnsharesRow(e, rowIndex);
		}

		/// <summary>
		/// A key press on a read-only cell never reaches the base, so it cannot put the box into a
		/// pressed state.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnKeyDown(e, rowIndex);
		}

		protected override bool KeyUpUnsharesRow(KeyEventArgs e, int rowIndex)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.KeyUpUnsharesRow(e, rowIndex);
		}

		protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnKeyUp(e, rowIndex);
		}

		protected override bool MouseDownUnsharesRow(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.MouseDownUnsharesRow(e);
		}

		/// <summary>
		/// Mouse down, move and up are all blocked together, so the base never sees a partial
		/// press-and-release sequence.
		/// </summary>
		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnMouseDown(e);
		}

		protected override bool MouseMoveUnsharesRow(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.MouseMoveUnsharesRow(e);
		}

		protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnMouseMove(e);
		}

		protected override bool MouseUpUnsharesRow(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return false;
			}
			return base.MouseUpUnsharesRow(e);
		}

		protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
		{
			if (this.ReadOnly)
			{
				return;
			}
			base.OnMouseUp(e);
		}
		#endregion

		#region メソッドオーバーライド
		/// <summary>
		/// Same shared formatter used by the fill and read-only check box columns.
		/// </summary>
		public override string ToString()
		{
			return DataGridViewExtensions.ToString(this);
		}
		#endregion
	}
}
