using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// <see cref="Form"/><see cref="Form.AcceptButton"/><see cref="Form.CancelButton"/>など、
	/// ダイアログ系フォームが持つボタンがクリックされたときの振る舞いを管理する。
	/// </summary>
	/// <remarks>
	/// AcceptButtonとCancelButtonは、<see cref="Button"/>と<see cref="DialogResult"/>の設定さえされれば、DialogResultに応じてフォームが閉じるのだが、
	/// それ以外の処理がすぐ隣りの部分に入力検証や確認メッセージを表示する処理が記述されるのは希望ではなく、
	/// 今回は、Clicked イベントは、WinFormの処理より前に実行されるので、それを活用してAccptButton、CancelButtonに相当する場合は、
	/// キャンセル可能な<see cref="EventArgs"/>を引数とした別のイベントを発火を行って、<see cref="Form.DialogResult"/>を<see cref="DialogResult.None"/>にしたい（フォームを閉じるというアクションを停止したい）という目的のために使用する。
	/// また、各ボタンのClickに伴って、閉じるボタン以外はフォームを閉じない(<see cref="DialogResult"/>を<see cref="DialogResult.None"/>に設定する)機能も備える。
	///
	/// フォーム内にあるボタン操作のアクションをIDE上でイベントハンドラを登録非して、フォームが使われる前にロジック記載がしやすくなると思う。
	/// </remarks>
	public class DialogResultFormHelper
	{
		#region プロパティ

		/// <summary>
		/// このヘルパーが管理するフォームを取得する。
		/// </summary>
		public Form Owner { get; private set; }
		#endregion

		#region イベント

		/// <summary>
		/// <see cref="Form.AcceptButton"/>がクリックされたときに、Owner.DialogResultの処理の前に通知される。
		/// 処理をキャンセルしたい場合は、<see cref="System.ComponentModel.CancelEventArgs.Cancel"/>プロパティを<see langword="true"/>に設定することで、Owner.DialogResultの処理を<see cref="DialogResult.None"/>にすることができる。
		/// </summary>
		public event EventHandler<ControlCancelEventArgs> AcceptClick;

		/// <summary>
		/// <see cref="Form.CancelButton"/>がクリックされたときに、Owner.DialogResultの処理の前に通知される。
		/// 処理をキャンセルしたい場合は、<see cref="System.ComponentModel.CancelEventArgs.Cancel"/>プロパティを<see langword="true"/>に設定することで、Owner.DialogResultの処理を<see cref="DialogResult.None"/>にすることができる。
		/// </summary>
		public event EventHandler<ControlCancelEventArgs> CancelClick;

		/// <summary>
		/// Owner上、もしくは、Ownerが管理する<see cref="Control"/>上にある<see cref="IButtonControl.DialogResult"/>に<see cref="DialogResult.None"/>以外の値を設定されている<see cref="IButtonControl"/>が
		/// クリックされたときに、Owner.DialogResultの処理の前に通知される。
		/// 処理をキャンセルしたい場合は、<see cref="System.ComponentModel.CancelEventArgs.Cancel"/>プロパティを<see langword="true"/>に設定することで、Owner.DialogResultの処理を<see cref="DialogResult.None"/>にすることができる。
		/// 
		/// <see cref="Form.AcceptButton"/>や<see cref="Form.CancelButton"/>で指定されるコントロールが存在しないときでも
		/// <see cref="DialogResult"/>が設定されているボタンをクリックしたときに通知される。
		/// </summary>
		public event EventHandler<ControlCancelEventArgs> ButtonControlClick;
		#endregion

		#region ctor

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DialogResultFormHelper(Form owner)
		{
			this.Owner = owner;
			// Subscribes to every control the owner already has; controls added later are picked
			// up through the ControlAdded handlers.
			this.AttachControls(owner);
		}
		#endregion

		#region イベント通知メソッド

		protected virtual void AttachControls(Control control)
		{
			// ToList takes a snapshot first, so attaching handlers does not run during the lazy
			// walk of the control tree.
			control.GetAllControls(true)
			.ToList()
			.ForEach(c =>
				{
					this.AttachControl(c);
				});

		}

		protected virtual void DetachControls(Control control)
		{
			control.GetAllControls(true)
			.ToList()
			.ForEach(c =>
				{
					this.DetachControl(c);
				});

		}

		/// <summary>
		/// <see cref="Control"/>と結びつけることを定義する。
		/// イベントの購読などでよく使用する。
		/// </summary>
		/// <param name="control">イベント購読などの結びつけを行う<see cref="Control"/>。</param>
		protected virtual void AttachControl(Control control)
		{
			control.ControlAdded += this.Control_ControlAdded;
			control.ControlRemoved += this.Control_ControlRemoved;

			// Only IButtonControl instances get the Click handler, but every control gets
			// ControlAdded/ControlRemoved so nested containers added later are tracked.
			if (control is IButtonControl)
			{
				control.Click += this.ButtonControl_Click;
			}
		}

		/// <summary>
		/// <see cref="Control"/>との結びつきを切ることを定義する。
		/// <see cref="AttachControl(Control)"/>で行った設定を解除する場合に使用する。
		/// </summary>
		/// <param name="control">結びつきを切る対象の<see cref="Control"/>。</param>
		protected virtual void DetachControl(Control control)
		{
			control.ControlAdded -= this.Control_ControlAdded;
			control.ControlRemoved -= this.Control_ControlRemoved;

			// The Click handler is removed without the IButtonControl check; removing a delegate
			// that was never added has no effect.
			control.Click -= this.ButtonControl_Click;
		}

		/// <summary>
		/// <see cref="Owner"/>の<see cref="Form.DialogResult"/>を<see cref="DialogResult.None"/>にする。
		/// <para>AcceptButtonやCancelButtonがクリックされたときに通知されるイベント<see cref="AcceptClick"/>や<see cref="CancelClick"/>、
		/// もしくは、（Ownerが管理するコントロールを含めて）各ボタンがクリックされたときに通知さる<see cref="ButtonControlClick"/>にて、
		/// <see cref="System.ComponentModel.CancelEventArgs.Cancel"/>を<see langword="true"/>に設定したときなどに使用する想定。</para>
		/// </summary>
		protected virtual void ResetDialogResult()
		{
			// A button's DialogResult is set on the form during its click; this method sets it
			// back to None so the form stays open.
			this.Owner.DialogResult = DialogResult.None;
		}


		protected virtual void OnAcceptClick(ControlCancelEventArgs e)
		{
			this.AcceptClick?.Invoke(this, e);
		}

		protected virtual void OnCancelClick(ControlCancelEventArgs e)
		{
			this.CancelClick?.Invoke(this, e);
		}

		protected virtual void OnButtonControlClick(ControlCancelEventArgs e)
		{
			var control = e.Control as IButtonControl;
			if (control != null)
			{
				// ButtonControlClick is raised only for buttons with a DialogResult, but
				// Accept/Cancel are checked separately, so one click can raise more than one
				// event.
				if (control.DialogResult != DialogResult.None)
				{
					this.ButtonControlClick?.Invoke(this, e);
				}

				if (control == this.Owner.AcceptButton)
				{
					this.OnAcceptClick(e);
				}
				if (control == this.Owner.CancelButton)
				{
					this.OnCancelClick(e);
				}
			}

			// 通知でキャンセルを行ったら、フォームを閉じるという意図をキャンセルする。
			if (e.Cancel)
			{
				this.ResetDialogResult();
			}
			this.ReleaseDialogResult(!e.Cancel);
		}
		#endregion

		#region Mono

		/// <summary>
		/// Mono closes a modal form from the DialogResult setter, that is from inside a button's
		/// OnClick, before the Click reaches the handlers here, so a cancel could no longer keep
		/// the form open. The owner form passes such a closing to <see cref="HoldClosing"/>, which
		/// holds it back until the click has been decided.
		/// </summary>
		private static readonly bool closesOnDialogResult = Type.GetType("Mono.Runtime") != null;
		/// <summary>
		/// Mono's field behind <see cref="Form.DialogResult"/>, which its setter empties when the
		/// closing is held back; set directly, it does not close the form.
		/// </summary>
		private static readonly FieldInfo dialogResultField = typeof(Form).GetField("dialog_result", BindingFlags.Instance | BindingFlags.NonPublic);
		private DialogResult heldDialogResult = DialogResult.None;
		private bool clicking;
		private bool releasing;

		/// <summary>
		/// Cancels a closing that the DialogResult setter started under Mono and returns true; the
		/// owner then skips the FormClosing event. The held result is set again when the click is
		/// not cancelled, or after the current message when it came from code and not a button.
		/// </summary>
		internal bool HoldClosing(FormClosingEventArgs e)
		{
			if (!closesOnDialogResult || this.releasing || e.Cancel || !this.Owner.Modal || this.Owner.DialogResult == DialogResult.None)
			{
				return false;
			}
			this.heldDialogResult = this.Owner.DialogResult;
			e.Cancel = true;
			this.Owner.BeginInvoke(new Action(() =>
			{
				if (!this.clicking)
				{
					this.ReleaseDialogResult(true);
				}
			}));
			return true;
		}

		private void ReleaseDialogResult(bool release)
		{
			var result = this.heldDialogResult;
			this.heldDialogResult = DialogResult.None;
			if (!release || result == DialogResult.None)
			{
				return;
			}
			this.releasing = true;
			try
			{
				this.Owner.DialogResult = result;
			}
			finally
			{
				this.releasing = false;
			}
		}
		#endregion

		#region イベントハンドラ(Owner)

		private void ButtonControl_Click(object sender, EventArgs e)
		{
			var control = sender as Control;
			if (control is IButtonControl)
			{
				this.clicking = true;
				try
				{
					// While the click is decided, the form's DialogResult reads what the button
					// set, as on Windows.
					if (this.heldDialogResult != DialogResult.None)
					{
						dialogResultField?.SetValue(this.Owner, this.heldDialogResult);
					}
					this.OnButtonControlClick(new ControlCancelEventArgs(control));
				}
				finally
				{
					this.clicking = false;
				}
			}
		}
		#endregion

		#region イベントハンドラ(Owenrが管理するコントロール)
		private void Control_ControlAdded(object sender, ControlEventArgs e)
		{
			// A newly added container brings its own children, so the whole subtree is attached,
			// not just the one control.
			this.AttachControls(e.Control);
		}

		private void Control_ControlRemoved(object sender, ControlEventArgs e)
		{
			this.DetachControls(e.Control);
		}
		#endregion
	}
}
