/*
 * Declares the comctl32.dll functions that install, remove and chain window subclass procedures.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.CommCtrl
{
    /// <summary>
    /// comctl32.dll (バージョン 6) のサブクラス関数です。
    /// </summary>
    public static class ComCtl32Methods
    {
        private const string MODULE_NAME = "comctl32.dll";

        /// <summary>
        /// Native code keeps only a function pointer to pfnSubclass, so the delegate must stay
        /// referenced until RemoveWindowSubclass, and removal needs the same callback and
        /// uIdSubclass pair.
        /// </summary>
        [DllImport(MODULE_NAME)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowSubclass(IntPtr hWnd, SubclassProc pfnSubclass, IntPtr uIdSubclass, IntPtr dwRefData);

        [DllImport(MODULE_NAME)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RemoveWindowSubclass(IntPtr hWnd, SubclassProc pfnSubclass, IntPtr uIdSubclass);

        [DllImport(MODULE_NAME)]
        public static extern IntPtr DefSubclassProc(IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam);
    }
}
