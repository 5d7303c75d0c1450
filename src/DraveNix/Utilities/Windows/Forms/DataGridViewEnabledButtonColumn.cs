/*
 * Button column whose cells are DataGridViewEnabledButtonCell and which supplies their disabled
 * look. While a cell computes its inherited style it calls UseDisabledCellStyle(true), making
 * DefaultCellStyle return the normal default merged with DisabledCellStyle, and
 * UseDisabledCellStyle(false) afterwards to go back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	public class DataGridViewEnabledButtonColumn : DataGridViewButtonColumn
	{
		private static readonly DataGridViewCellStyle DISABLED_CELL_STYLE = new DataGridViewCellStyle {
			BackColor = SystemColors.ButtonFace,
			ForeColor = SystemColors.ControlDark,
			SelectionBackColor = SystemColors.ControlDark,
			SelectionForeColor = SystemColors.Window,
		};

		public override DataGridViewCellStyle DefaultCellStyle {
			get {
				// The setter writes to the base, so the stored style is always the normal one and
				// GetDefaultCellStyle reads it back unchanged.
				return inheritedDisabledCellStyle ?? GetDefaultCellStyle();
			}
			set {
				base.DefaultCellStyle = value;
			}
		}

		[AppearanceWinFormsCategory]
		[Description("無効時のスタイル")]
		[AmbientValue(null)]
		public virtual DataGridViewCellStyle DisabledCellStyle {
			get {
				// With no style set, the getter returns the shared static DISABLED_CELL_STYLE
				// instance itself.
				return disabledCellStyle ?? DISABLED_CELL_STYLE;
			}
			set {
				disabledCellStyle = value;
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DataGridViewEnabledButtonColumn()
			: this(new DataGridViewEnabledButtonCell())
		{ }

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected DataGridViewEnabledButtonColumn(DataGridViewEnabledButtonCell cellTemplate)
		{
			CellTemplate = cellTemplate;
		}

		#region DisabledCellStyle
		private DataGridViewCellStyle disabledCellStyle;
		private DataGridViewCellStyle inheritedDisabledCellStyle;

		public bool ShouldSerializeDisabledCellStyle()
		{
			return disabledCellStyle != null;
		}
		#endregion

		/// <summary>
		/// Each true call builds a fresh merge: a clone of the base default overlaid with the
		/// disabled style's set properties, leaving the base style unchanged.
		/// </summary>
		public void UseDisabledCellStyle(bool enabled)
		{
			if (enabled) {
				inheritedDisabledCellStyle = GetDefaultCellStyle().Clone();
				inheritedDisabledCellStyle.ApplyStyle(DisabledCellStyle);
			} else {
				inheritedDisabledCellStyle = null;
			}
		}

		protected DataGridViewCellStyle GetDefaultCellStyle()
		{
			return base.DefaultCellStyle;
		}

		public override string ToString()
		{
			return DataGridViewExtensions.ToString(this);
		}
	}
}
