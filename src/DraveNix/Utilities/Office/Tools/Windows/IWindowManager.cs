using System;
using System.ComponentModel;

namespace DraveNix.Utilities.Office.Tools.Windows
{
    /// <summary>
    /// ウィンドウを管理する
    /// </summary>
    public interface IWindowManager : IDisposable, ISupportInitialize
    {
        /// <summary>
        /// ウィンドウが開かれた際に発生するイベント
        /// </summary>
        event EventHandler<WindowContextEventArgs> WindowOpen;

        /// <summary>
        /// ウィンドウがアクティブになった際に発生するイベント
        /// </summary>
        event EventHandler<WindowContextEventArgs> WindowActivate;

        /// <summary>
        /// ウィンドウが非アクティブになった際に発生するイベント
        /// </summary>
        event EventHandler<WindowContextEventArgs> WindowDeactivate;

        /// <summary>
        /// ウィンドウが閉じられた際に発生するイベント
        /// </summary>
        event EventHandler<WindowContextEventArgs> WindowClose;

        /// <summary>
        /// 管理しているウィンドウの数
        /// </summary>
        int Count { get; }

        /// <summary>
        /// アクティブなウィンドウコンテキスト
        /// </summary>
        IWindowContext ActiveWindow { get; }

        /// <summary>
        /// 指定した識別子に対応するウィンドウコンテキストを取得する
        /// </summary>
        /// <param name="number">ウィンドウ管理用の一意な値</param>
        /// <returns>戻り値は、見つからない可能性がある</returns> 
        IWindowContext GetWindow(int number);

        /// <summary>
        /// 指定したWindowに対応するウィンドウコンテキストを取得する
        /// </summary>
        /// <param name="window">Officeアドインが管理しているウィンドウ情報</param>
        /// <returns>戻り値は、見つからない可能性がある</returns>
        IWindowContext GetWindow(object window);

        /// <summary>
        /// ウィンドウの情報を更新する
        /// </summary>
        void Refresh();
    }
}
