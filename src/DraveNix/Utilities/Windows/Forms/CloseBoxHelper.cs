using System;
using System.Windows.Forms;
using DraveNix.Utilities.Runtime.InteropServices.Win32;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// ウインドウの閉じるボタンの機能を制御するクラス。
    /// </summary>
    public class CloseBoxHelper : OwnerControlHelper<Form>
    {
        #region パブリック プロパティ

        /// <summary>
        /// 閉じるボタンの機能を有効にする。
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
                UpdateCloseBox();
            }
        }
        private bool enabled = true;

        #endregion
        #region プロテクト メソッド

        /// <see cref="OwnerControlHelper{TControl}.AttatchOwner(TControl)"/> をオーバーライドする。
        protected override void AttatchOwner(Form owner)
        {
            if (owner == null)
            {
                return;
            }
            // Applies the current state at once if the handle already exists; otherwise the Load
            // handler applies it later.
            UpdateCloseBox(owner, Enabled);
            // Handle events keep the subclass attached across handle recreation, which would
            // otherwise lose both the hook and the grey state.
            owner.HandleCreated += Owner_HandleCreated;
            owner.HandleDestroyed += Owner_HandleDestroyed;
            owner.Load += Owner_Load;
            SubclassOwner(owner);
        }

        /// <see cref="OwnerControlHelper{TControl}.DetachOwner(TControl)"/> をオーバーライドする。
        protected override void DetachOwner(Form owner)
        {
            if (owner == null)
            {
                return;
            }
            owner.HandleCreated -= Owner_HandleCreated;
            owner.HandleDestroyed -= Owner_HandleDestroyed;
            owner.Load -= Owner_Load;
            UnsubclassOwner();
        }

        /// <summary>
        /// 対象コントロールをサブクラス化する。
        /// </summary>
        protected void SubclassOwner(Form owner)
        {
            // Without a handle there is nothing to hook yet; HandleCreated subscribes later.
            if (owner.IsHandleCreated)
            {
                // A previous subclass is not disposed here, so this relies on HandleDestroyed
                // having cleared it first.
                subclass = WindowSubclass.Subclass(owner.Handle, SubclassCallback);
            }
        }
        /// <summary>
        /// 対象コントロールのウィンドウハンドルのサブクラス化を解除する。
        /// </summary>
        protected void UnsubclassOwner()
        {
            if (subclass != null)
            {
                subclass.Dispose();
                subclass = null;
            }
        }

        #endregion
        #region プライベート メソッド

        /// <summary>
        /// <see cref="Owner"/> の <see cref="Control.HandleCreated"/> イベントのハンドラ
        /// 対象コントロールをサブクラス化する。
        /// </summary>
        private void Owner_HandleCreated(object sender, EventArgs e)
        {
            SubclassOwner(Owner);
        }
        /// <summary>
        /// <see cref="Owner"/> の <see cref="Control.HandleDestroyed"/> イベントのハンドラ
        /// 対象コントロールのウィンドウハンドルのサブクラス化を解除する。
        /// </summary>
        private void Owner_HandleDestroyed(object sender, EventArgs e)
        {
            UnsubclassOwner();
        }
        /// <summary>
        /// <see cref="Owner"/> の <see cref="Form.Load"/> イベントのハンドラ。
        /// 閉じるボタンの表示を更新する。
        /// </summary>
        private void Owner_Load(object sender, EventArgs e)
        {
            // The system menu is only reliable once the form has loaded, so the greyed state is
            // reapplied here.
            UpdateCloseBox();
        }
        private void UpdateCloseBox()
        {
            UpdateCloseBox(Owner, Enabled);
        }
        private void UpdateCloseBox(Form owner, bool enabled)
        {
            // Setting Enabled before the handle exists only stores the value; it is applied on
            // Load.
            if (owner == null || !owner.IsHandleCreated)
            {
                return;
            }
            // Greying the system menu item also greys the caption close button; it does not stop
            // the command, which is why the subclass callback filters it too. Where user32 is
            // missing (Mono) the menu stays as it is and only the callback applies.
            try
            {
                NativeMethods.EnableMenuItem(NativeMethods.GetSystemMenu(owner.Handle, false), NativeMethods.SC_CLOSE, NativeMethods.MF_BYCOMMAND | (enabled ? NativeMethods.MF_ENABLED : NativeMethods.MF_GRAYED));
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// <see cref="Owner"/> に対して、ウィンドウイベントのやり取りを傍受する。
        /// プロセス内で <c>User32.dll</c> 上で動作しているウィンドウのメッセージループを横取りし、
        /// ウィンドウごとにメッセージループをプロセス内のマネージコードの処理する動作に置き換える。
        /// </summary>
        /// <param name="hWnd">サブクラスを行うウィンドウのハンドル。</param>
        /// <param name="msg">メッセージのコード。</param>
        /// <param name="wParam">メッセージの最初のパラメータ。</param>
        /// <param name="lParam">メッセージの 2 番目のパラメータ。</param>
        /// <param name="lResult">コールバックの戻り値。</param>
        /// <returns>
        /// <paramref name="msg"/> の処理をキャンセルするか。
        /// <c>true</c> : キャンセルする。
        /// <c>false</c> : キャンセルしない。
        /// </returns>
        private bool SubclassCallback(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, ref IntPtr lResult)
        {
            // Only a close command from the system menu, Alt+F4 or the caption button is
            // swallowed, and only while disabled; every other message passes through.
            if (!Enabled && msg == NativeMethods.WM_SYSCOMMAND && NativeMethods.GetScWParam(wParam) == NativeMethods.SC_CLOSE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ウインドウのメッセージループの処理を行う。
        /// </summary>
        private WindowSubclass subclass = null;

        #endregion
        #region 特殊クラス

        /// <summary>
        /// Windows SDK の呼び出しのクラス。
        /// </summary>
        private static class NativeMethods
        {
            public const uint WM_SYSCOMMAND = 0x0112;
            public const int SC_CLOSE = 0xF060;
            public const int MF_BYCOMMAND = 0x0000;
            public const int MF_BYPOSITION = 0x0400;
            public const int MF_ENABLED = 0x0000;
            public const int MF_GRAYED = 0x0001;
            public const int MF_DISABLED = 0x0002;

            [System.Runtime.InteropServices.DllImport("User32.dll")]
            public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
            [System.Runtime.InteropServices.DllImport("User32.dll")]
            public static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

            public static int GetScWParam(IntPtr wParam)
            {
                // The low four bits of an SC_ value are used by the system, so they are masked off
                // before comparing with SC_CLOSE.
                return wParam.ToInt32() & 0xFFF0;
            }
        }

        #endregion
    }
}
