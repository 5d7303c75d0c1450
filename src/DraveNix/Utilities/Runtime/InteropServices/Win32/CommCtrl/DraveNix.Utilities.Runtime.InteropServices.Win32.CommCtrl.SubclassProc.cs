/*
 * Delegate shape for a subclass window procedure, carrying a subclass id and reference data
 * alongside the usual message arguments.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.CommCtrl
{
    public delegate IntPtr SubclassProc(IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam,
        IntPtr uIdSubclass, IntPtr dwRefData);
}
