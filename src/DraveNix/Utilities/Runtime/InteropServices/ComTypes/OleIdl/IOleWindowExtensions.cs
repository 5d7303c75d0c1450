/*
 * Wraps IOleWindow.GetWindow so a failed HRESULT throws; on success the window handle is returned
 * directly.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl
{
    public static class IOleWindowExtensions
    {
        public static IntPtr GetWindow(this IOleWindow window)
        {
            var hr = window.GetWindow(out var hwnd);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return hwnd;
        }
    }
}
