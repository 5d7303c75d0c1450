/*
 * Declares the WebBrowser control's DWebBrowserEvents2 event dispinterface for a handler of
 * navigation errors.
 */
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.SHDocVw
{
    /// <summary>
    /// WebBrowser コントロールのイベント (dispinterface DWebBrowserEvents2) です。
    /// ディスパッチインターフェイスのため、使うイベントだけを DISPID で宣言しています。
    /// </summary>
    [ComImport]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWebBrowserEvents2
    {
        /// <summary>
        /// The event is matched by this DispId, not by name or position; writing true to cancel
        /// passes the value back to the control.
        /// </summary>
        [DispId(271)]
        void NavigateError(
            [In, MarshalAs(UnmanagedType.IDispatch)] object pDisp,
            [In] ref object URL,
            [In] ref object frame,
            [In] ref object statusCode,
            [In, Out] ref bool cancel);
    }
}
