using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// <see cref="FilterMessageForwarder"/>のリポジトリ。
	/// 別ペインで表示されているUI同士で、他ペインのイベントなどのメッセージを通知する機能を提供する場合に使用する。
	/// </summary>
	/// <remarks>
	/// コンストラクタに相当する <see cref="Factory"/> 設定の設定し忘れなどがあると、期待の挙動にならないおそれがある。
	/// </remarks>
	[ToolboxItem(false), DesignerCategory("Code")]
	public class FilterMessageForwarderRepository<T> : Component where T : FilterMessageForwarder
	{
		#region プロパティ

		/// <summary>
		/// 内部で管理するメッセージフォワーダの <see cref="FilterMessageForwarder"/> を生成するファクトリメソッドを取得、設定する。
		/// </summary>
		public Func<Control, T> Factory { get; set; }
		#endregion

		#region フィールド
		/// <summary>
		/// <see cref="Control"/>と自身が生成したフォワーダとの対応関係。
		/// </summary>
		private Dictionary<Control, T> controlForwarders = new Dictionary<Control, T>();
		#endregion

		#region ctor

		public FilterMessageForwarderRepository()
		{
		}

		public FilterMessageForwarderRepository(IContainer container)
		{
			container.Add(this);
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 指定されたメッセージの通知が設定されているかを判断する。
		/// </summary>
		/// <param name="control">通知される対象の<see cref="Control"/>。</param>
		/// <returns>設定されている場合は <see langword="true"/>; otherwise, <see langword="false"/>.</returns>
		public bool IsAttach(Control control)
		{
			return this.Get(control) != null;
		}

		/// <summary>
		/// 指定されたメッセージを通知する設定を行う。
		/// 存在しない場合は<see cref="Factory"/>を使用して生成した<see cref="FilterMessageForwarder"/>を作成して通知の設定を行う。
		/// </summary>
		/// <param name="control">通知する <see cref="Control"/>。</param>
		/// <param name="messages">通知を設定するメッセージ。</param>
		public void Attach(Control control, params int[] messages)
		{
			if (control == null || messages == null || messages.Length == 0)
			{
				// Also thrown when messages is null or empty, even though the parameter name says
				// control.
				throw new ArgumentNullException("control");
			}

			var forwarder = this.Assign(control);
			foreach (var msg in messages)
			{
				forwarder.Messages.Add(msg);
			}
		}

		/// <summary>
		/// 指定されたメッセージの通知を解除する。
		/// 解除した結果、通知するメッセージがなくなった場合<see cref="FilterMessageForwarder"/>を破棄する。
		/// </summary>
		/// <param name="control">通知する <see cref="Control"/>。</param>
		/// <param name="messages">通知を設定するメッセージ。</param>
		public void Detach(Control control, params int[] messages)
		{
			// Detach quietly does nothing on bad input, unlike Attach, which throws.
			if (control == null || messages == null || messages.Length == 0)
			{
				return;
			}

			var forwarder = this.Get(control);
			if (forwarder == null)
			{
				return;
			}

			foreach (var msg in messages)
			{
				forwarder.Messages.Remove(msg);
			}

			// Once the last message is removed the forwarder is disposed, and its Disposed handler
			// takes it out of the map, so IsAttach becomes false.
			if (forwarder.Messages.Count <= 0)
			{
				forwarder.Dispose();
			}
		}
		#endregion

		#region メソッドオーバーライド

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				// 破棄すると Disposed イベントで対応関係から削除されるため、ToList で複製してから破棄する。
				this.controlForwarders.Values.ToList().ForEach(forwarder => forwarder.Dispose());

			}
		}
		/// <summary>
		/// 指定された <see cref="Control"/> を通知する対象として設定された <see cref="FilterMessageForwarder"/> を生成する。
		/// </summary>
		/// <param name="control">通知する対象の<see cref="Control"/>。</param>
		/// <returns>生成した <see cref="FilterMessageForwarder"/>。</returns>
		private T Create(Control control)
		{
			// Factory must be set before the first Attach; if it is null this call throws
			// NullReferenceException.
			var forwarder = this.Factory(control);
			forwarder.Control = control;
			// Removing the entry on Disposed keeps the map from holding dead forwarders, however
			// they end up disposed.
			forwarder.Disposed += (sender, e) =>
			{
				this.controlForwarders.Remove(control);
			};

			this.controlForwarders.Add(control, forwarder);
			return forwarder;
		}

		/// <summary>
		/// 指定された <see cref="Control"/> を通知する対象として設定された <see cref="FilterMessageForwarder"/> を取得する。
		/// 存在しない場合は生成して、その <see cref="FilterMessageForwarder"/> を返す。
		/// </summary>
		/// <param name="control">取得したい対象の<see cref="Control"/>。</param>
		/// <returns>通知の設定がされている <see cref="FilterMessageForwarder"/> を返す。</returns>
		private T Assign(Control control)
		{
			var forwarder = this.Get(control);
			if (forwarder == null)
			{
				forwarder = this.Create(control);
			}
			return forwarder;
		}

		/// <summary>
		/// 指定された <see cref="Control"/> を通知する対象として設定された <see cref="FilterMessageForwarder"/> を取得する。
		/// 存在しない場合は<see langword="null"/>を返す。
		/// </summary>
		/// <param name="control">取得したい対象の<see cref="Control"/>。</param>
		/// <returns>通知の設定がされている <see cref="FilterMessageForwarder"/> を返す。</returns>
		private T Get(Control control)
		{
			T forwarder;
			if (this.controlForwarders.TryGetValue(control, out forwarder))
			{
				return forwarder;
			}

			return null;
		}
		#endregion
	}
}
