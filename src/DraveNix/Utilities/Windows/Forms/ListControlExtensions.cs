/*
 * Unbinds a ListControl from its data source while a callback runs and binds it again afterwards,
 * so the callback can change the underlying data while the control is not bound to it.
 */
using System;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// ListControl 拡張
    /// </summary>
    public static class ListControlExtensions
    {
        /// <summary>
        /// コントロールの DataSource を action 中は使用不可にする。
        /// </summary>
        /// <param name="listControl">ListControl</param>
        /// <param name="action">ダイアログ中に dataSource を使用できないようにする処理</param>
        public static void ResetDataSource(ListControl listControl, Action action)
        {
            var prevDisplayMember = listControl.DisplayMember;
            var prevValueMember = listControl.ValueMember;
            var prevDataSource = listControl.DataSource;

            try
            {
                listControl.DataSource = null;

                if(action != null)
                {
                    action();
                }
            }
            finally
            {
                // This runs in finally, so the binding comes back even if action throws; the
                // members are restored before the data source so rebinding uses them.
                listControl.DisplayMember = prevDisplayMember;
                listControl.ValueMember = prevValueMember;
                listControl.DataSource = prevDataSource;
            }
        }
    }
}
