using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// 標準のボタンコントロールによって確定、取り消しを行うフォームのクラス。
    /// </summary>
    public class AcceptForm : Form
    {
        /// <summary>
        /// <see cref="AcceptButton"/> に設定されたボタンがクリックされたときに呼び出される。
        /// </summary>
        [ActionWinFormsCategory]
        [Description("AcceptButton に設定されたボタンがクリックされたときに呼び出される。")]
        public event EventHandler<ControlCancelEventArgs> AcceptClick;
        /// <summary>
        /// <see cref="CancelButton"/> に設定されたボタンがクリックされたときに呼び出される。
        /// </summary>
        [ActionWinFormsCategory]
        [Description("CancelButton に設定されたボタンがクリックされたときに呼び出される。")]
        public event EventHandler<ControlCancelEventArgs> CancelClick;
        /// <summary>
        /// <see cref="DialogResult"/> が設定された <see cref="IButtonControl"/> がクリックされたときに呼び出される。
        /// </summary>
        [ActionWinFormsCategory]
        [Description("DialogResult が設定された IButtonControl がクリックされたときに呼び出される。")]
        public event EventHandler<ControlCancelEventArgs> ButtonControlClick;

        private readonly DialogResultFormHelper helper;

        /// <summary>
        /// 標準のボタンコントロールによって確定、取り消しを行うフォームの新しいインスタンスを初期化した。
        /// </summary>
        public AcceptForm()
        {
            // The helper lives as long as the form; each helper event is re-raised through the
            // matching virtual On method so derived forms can override it.
            helper = new DialogResultFormHelper(this);
            helper.AcceptClick += DialogResultFormHelper_AcceptClick;
            helper.CancelClick += DialogResultFormHelper_CancelClick;
            helper.ButtonControlClick += DialogResultFormHelper_ButtonControlClick;
        }

        /// <summary>
        /// <see cref="AcceptClick"/> イベントを発生させる。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected virtual void OnAcceptClick(ControlCancelEventArgs e)
        {
            // The same event args object goes to every subscriber, so a cancel set by one handler
            // is seen by the caller after all handlers run.
            AcceptClick?.Invoke(this, e);
        }
        /// <summary>
        /// <see cref="CancelClick"/> イベントを発生させる。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected virtual void OnCancelClick(ControlCancelEventArgs e)
        {
            CancelClick?.Invoke(this, e);
        }
        /// <summary>
        /// <see cref="ButtonControlClick"/> イベントを発生させる。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected virtual void OnButtonControlClick(ControlCancelEventArgs e)
        {
            ButtonControlClick?.Invoke(this, e);
        }

        /// <summary>
        /// A closing that the helper holds back under Mono (see <see cref="DialogResultFormHelper.HoldClosing"/>)
        /// does not raise FormClosing; it is raised once the click lets the form close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (helper.HoldClosing(e))
            {
                return;
            }
            base.OnFormClosing(e);
        }

        /// <see cref="DialogResultFormHelper.AcceptClick"/> イベントのハンドラ。
        private void DialogResultFormHelper_AcceptClick(object sender, ControlCancelEventArgs e)
        {
            // Routing through the virtual method lets a derived form intercept or suppress the
            // event before subscribers see it.
            OnAcceptClick(e);
        }
        /// <see cref="DialogResultFormHelper.CancelClick"/> イベントのハンドラ。
        private void DialogResultFormHelper_CancelClick(object sender, ControlCancelEventArgs e)
        {
            OnCancelClick(e);
        }
        /// <see cref="DialogResultFormHelper.ButtonControlClick"/> イベントのハンドラ。
        private void DialogResultFormHelper_ButtonControlClick(object sender, ControlCancelEventArgs e)
        {
            OnButtonControlClick(e);
        }
    }
}
