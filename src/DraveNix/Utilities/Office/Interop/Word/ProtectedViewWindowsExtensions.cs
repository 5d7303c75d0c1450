/*
 * Lets a Word ProtectedViewWindows collection be used with foreach and LINQ by casting its items
 * lazily; WindowManager uses it to attach every open protected view window.
 */
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class ProtectedViewWindowsExtensions
    {
        /// <summary>
        /// 保護ビューウィンドウコレクションのループを可能にする
        /// </summary>
        /// <param name="windows">保護ビューウィンドウコレクション</param>
        /// <returns>IEnumerable</returns>
        public static IEnumerable<ProtectedViewWindow> ToEnumerable(this ProtectedViewWindows windows)
        {
            return windows.Cast<ProtectedViewWindow>();
        }
    }
}
