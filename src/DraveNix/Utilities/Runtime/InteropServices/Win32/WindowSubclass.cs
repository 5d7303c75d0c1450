/*
 * Chooses how a window is subclassed. Subclass2 first tries the comctl32-based
 * ComCtl32WindowSubclass; if the DLL or entry point cannot be found, it clears a process-wide flag
 * and uses WndProcWindowSubclass from then on. Subclass adapts the simpler callback to the
 * two-level form. Disposal runs the base logic first and then the derived Release.
 */
using System;
using DraveNix.Utilities.Runtime.InteropServices.Win32.CommCtrl;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    /// <summary>
    /// ウィンドウのサブクラス化を提供します。
    /// </summary>
    public abstract class WindowSubclass : Disposable
    {
        /// <summary>
        /// Once false, this flag is never set back, so every later call skips the comctl32 attempt.
        /// </summary>
        private static bool UseNewSubclass = true;

        /// <summary>
        /// サブクラス解除時の処理を処理します。
        /// </summary>
        protected abstract void Release(bool disposing);

        /// <summary>
        /// 指定したウィンドウをサブクラス化します。
        /// </summary>
        public static WindowSubclass Subclass(IntPtr hWnd, WindowSubclassCallback callback)
        {
            return Subclass2(hWnd, ToCallback2(callback));
        }

        /// <summary>
        /// 指定したウィンドウをサブクラス化します。
        /// </summary>
        public static WindowSubclass Subclass2(IntPtr hWnd, WindowSubclassCallback2 callback)
        {
            if (UseNewSubclass)
            {
                // Only DllNotFoundException and EntryPointNotFoundException fall back; other
                // exceptions propagate and leave the flag unchanged.
                try
                {
                    return new ComCtl32WindowSubclass(hWnd, callback);
                }
                catch (DllNotFoundException)
                {

                }
                catch (EntryPointNotFoundException)
                {

                }

                UseNewSubclass = false;
            }

            return new WndProcWindowSubclass(hWnd, callback);
        }

        private static WindowSubclassCallback2 ToCallback2(WindowSubclassCallback callback)
        {
            // The adapter ignores defProc, so a callback of the simple form never receives the
            // default procedure.
            return (IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam, ref IntPtr lResult, WndProc defProc) => callback(hWnd, uMsg, wParam, lParam, ref lResult);
        }

        /// <summary>
        /// オブジェクトの破棄を処理します。
        /// </summary>
        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);

            Release(disposing);
        }
    }
}
