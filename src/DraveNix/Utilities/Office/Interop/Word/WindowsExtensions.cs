/*
 * Gives a Word Windows collection a lazily cast IEnumerable<Window>, which
 * WindowManager.AttachWindows walks to register every open document window.
 */
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class WindowsExtensions
    {
        /// <summary>
        /// ウィンドウコレクションのループを可能にする
        /// </summary>
        /// <param name="windows">ウィンドウコレクション</param>
        /// <returns>IEnumerable</returns>
        public static IEnumerable<Window> ToEnumerable(this Microsoft.Office.Interop.Word.Windows windows)
        {
            return windows.Cast<Window>();
        }
    }
}
