using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{

	/// <summary>
	/// <see cref="Control"/>のメッセージ送受信をサポートをサポートするメッセージフォワーダクラス。
	/// </summary>
	/// <remarks>
	/// <see cref="Messages"/>で指定されたWindowsメッセージプロシージャのみ通知する機能を備える。
	/// </remarks>
	[ToolboxItem(false)]
	public class FilterMessageForwarder : MessageForwarder
	{
		#region プロパティ

		/// <summary>
		/// 通知するメッセージプロシージャの一覧。
		/// このプロパティに含まれていないメッセージプロシージャは<see cref="ISupportMessageForwarding.ForwardMessage(ref Message)"/>にて処理されない。
		/// </summary>
		public ISet<int> Messages
		{
			get
			{
				return this.messages;
			}
		}
		/// <summary>
		/// <see cref="Messages"/>に設定されたメッセージプロシージャの一覧。
		/// </summary>
		private ISet<int> messages = new HashSet<int>();
		#endregion

		#region ctor

		public FilterMessageForwarder()
		{
		}

		public FilterMessageForwarder(IContainer container)
			: base(container)
		{
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 指定されたメッセージが通知されているかを判断する。
		/// </summary>
		/// <param name="control">通知される対象の<see cref="Control"/>。</param>
		/// <param name="msg">通知されるメッセージ。</param>
		/// <returns>通知されている場合は <see langword="true"/>; otherwise, <see langword="false"/>.</returns>
		protected override bool IsForwardMessage(Control control, ref Message msg)
		{
			// Both conditions must hold: the base rules still apply, and only message numbers in
			// Messages get through, so an empty set forwards nothing.
			return base.IsForwardMessage(control, ref msg)
				&& this.messages.Contains(msg.Msg);
		}
		#endregion
	}
}
