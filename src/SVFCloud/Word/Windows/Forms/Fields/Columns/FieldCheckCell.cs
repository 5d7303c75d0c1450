/*
 * Check box cell that shows any read-only cell as indeterminate, whatever its stored value, and
 * otherwise formats like its base class. FieldCheckColumn uses it as its cell template.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    public class FieldCheckCell : DataGridViewReadOnlyCheckBoxCell
    {
        #region Fields

        private IContainer components;

        #endregion

        #region Constructors

        public FieldCheckCell()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// For a read-only cell the result is a CheckState rather than what the base returned, so a
        /// caller that casts FormattedValue to bool must test ReadOnly first, as
        /// FieldCheckColumn.IsChecked does.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // @NOTE: 親クラスの値を取り出す
            object formattedValue = base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

            // @NOTE: IReadOnlyCheckBoxCell.IsReadOnlyを参照する代わりに
            if (ReadOnly)
                return CheckState.Indeterminate;

            return formattedValue;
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

        #region Private Methods

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
