/*
 * Defines a grid column that soaks up leftover width. The constructor sets Fill auto-size mode, a
 * near-zero fill weight, a width and minimum width of 2, no resizing and read-only. The property
 * overrides only forward to the base class. Their DefaultValue attributes match the constructor's
 * values, so the designer treats them as defaults, and Browsable(false) hides them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;


namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// 残りの幅を全て使用する列を備えた<see cref="DataGridView"/>の列を表す。
	/// </summary>
	/// <remarks>
	/// <para>
	/// 幅の調整は<see cref="DataGridViewColumn.AutoSizeMode"/>に<see cref="DataGridViewAutoSizeColumnMode.Fill"/>を設定して行う。
	/// 固定値として扱うプロパティは、<see cref="BrowsableAttribute"/>でデザイナーから見えないようにしている。
	/// </para>
	/// </remarks>
	public class DataGridViewFillColumn : DataGridViewColumn
	{

		#region 定数

		/// <summary>
		/// Near-zero fill weight, also used as the FillWeight DefaultValue. Fill columns share
		/// space in proportion to their weights, so any other Fill column takes almost all of the
		/// shared width.
		/// </summary>
		private const float Epsilon = 1.192093e-07f;
		#endregion

		#region プロパティ

		/// <summary>
		///	ヘッダーテキストを取得、設定する。
		/// </summary>
		[DefaultValue("")]
		[Browsable(false)]
		public new string HeaderText
		{
			get
			{
				return base.HeaderText;
			}
			set
			{
				base.HeaderText = value;
			}
		}

		/// <summary>
		/// 列の幅を割り当てる際の重みを取得、設定する。
		/// </summary>
		[DefaultValue(Epsilon)]
		[Browsable(false)]
		public new float FillWeight
		{
			get
			{
				return base.FillWeight;
			}
			set
			{
				base.FillWeight = value;
			}
		}

		/// <summary>
		/// 列の幅を自動調整するモードを取得、設定する。
		/// </summary>
		/// <seealso cref="DataGridView.AutoSizeColumnsMode"/>
		[DefaultValue(DataGridViewAutoSizeColumnMode.Fill)]
		[Browsable(false)]
		public new DataGridViewAutoSizeColumnMode AutoSizeMode
		{
			get
			{
				return base.AutoSizeMode;
			}
			set
			{
				base.AutoSizeMode = value;
			}
		}

		/// <summary>
		/// 列の最小幅を取得、設定する。
		/// </summary>
		[DefaultValue(2)]
		[Browsable(false)]
		public new int MinimumWidth
		{
			get
			{
				return base.MinimumWidth;
			}
			set
			{
				base.MinimumWidth = value;
			}
		}

		/// <summary>
		/// 列の幅を取得、設定する。
		/// </summary>
		[DefaultValue(2)]
		[Browsable(false)]
		public new int Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}
		#endregion

		#region 削除

		[DefaultValue(true)]
		[Browsable(false)]
		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;
			}
		}

		[DefaultValue(typeof(DataGridViewTriState), "False")]
		[Browsable(false)]
		public override DataGridViewTriState Resizable
		{
			get
			{
				return base.Resizable;
			}
			set
			{
				base.Resizable = value;
			}
		}
		#endregion

		#region ctor

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DataGridViewFillColumn()
		{
			// Cells added to this column are cloned from this template.
			this.CellTemplate = new DataGridViewFillCell();

			this.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.FillWeight = Epsilon;
			this.HeaderText = string.Empty;
			// MinimumWidth is lowered before Width is assigned, so a width of 2 is not below the
			// column's minimum when it is set.
			this.MinimumWidth = 2;
			this.Resizable = DataGridViewTriState.False;
			this.ReadOnly = true;
			// Under Fill mode the grid recomputes the width on layout, so this value mainly
			// matches the DefaultValue of 2.
			this.Width = 2;
		}
		#endregion

		#region メソッドオーバーライド

		/// <summary>
		/// Delegates to the shared formatter in DataGridViewExtensions, as the other columns and
		/// cells here do.
		/// </summary>
		public override string ToString()
		{
			return DataGridViewExtensions.ToString(this);
		}

		#endregion
	}
}
