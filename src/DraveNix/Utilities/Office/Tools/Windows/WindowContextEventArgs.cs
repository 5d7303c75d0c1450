using System;

namespace DraveNix.Utilities.Office.Tools.Windows
{
	/// <summary>
	/// ウィンドウイベントに渡されるイベント引数
	/// </summary>
	public class WindowContextEventArgs : EventArgs
	{
		/// <summary>
		/// ウィンドウのコンテキストオブジェクト
		/// </summary>
		public IWindowContext Context { get; protected set; }

		/// <summary>
		/// ウィンドウイベント引数のコンストラクタ
		/// </summary>
		/// <param name="context">ウィンドウのコンテキストオブジェクト</param>
		public WindowContextEventArgs(IWindowContext context)
		{
			Context = context;
		}
	}
}
