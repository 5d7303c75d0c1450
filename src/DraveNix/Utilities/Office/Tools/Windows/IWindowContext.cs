using System;
using System.Collections.Generic;

namespace DraveNix.Utilities.Office.Tools.Windows
{
    /// <summary>
    /// ウィンドウ固有のコンテキスト
    /// </summary>
    public interface IWindowContext
    {
        /// <summary>
        /// ウィンドウ管理用の一意な値
        /// </summary>
        int Number { get; }

        /// <summary>
        /// ウィンドウの種類
        /// </summary>
        WindowType Type { get; }

        /// <summary>
        /// Wordがウィンドウにつけるハンドル（ハンドルが無い場合は、0）
        /// </summary>
        IntPtr Hwnd { get; }

        /// <summary>
        /// Officeアドインが管理しているウィンドウ情報
        /// </summary>
        object Window { get; }

        /// <summary>
        /// ウィンドウが保持する任意のデータ
        /// </summary>
        IDictionary<string, object> Properties { get; }
    }
}
