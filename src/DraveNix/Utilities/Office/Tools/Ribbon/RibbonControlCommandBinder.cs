/*
 * Binds one ribbon control to one ICommand: the control's Enabled follows the command's
 * CanExecute, and Execute runs the command with a parameter read from an optional provider.
 * Derived binders call BindEnabled, their own click binding and BindDispose from their
 * constructors. Each of these subscribes a handler and registers its removal on this binder's
 * Disposed event. BindDispose forwards the control's Disposed to this binder's Dispose, so the
 * binding ends with the control. Execute reports its outcome through ExecuteSuccessed or
 * ExecuteFailed, followed by ExecuteCompleted.
 */
using System;
using System.Windows.Input;

using Microsoft.Office.Tools.Ribbon;
using DraveNix.Utilities.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    /// <summary>
    /// リボン用コントロールのリボン用コマンドをバインドする。
    /// </summary>
    /// <typeparam name="TControl"><see cref="RibbonControl"/>の具象クラス</typeparam>
    /// <typeparam name="TParam">リボン用コマンドに渡すパラメータ</typeparam>
    public abstract class RibbonControlCommandBinder<TControl, TParam> : EventDisposable, IRibbonControlCommandBinder where TControl : RibbonControl
    {
        #region events

        /// <summary>
        /// バインドするリボン用コントロールにバインドするリボン用コマンドの送出成功時に発生するイベント。
        /// </summary>
        public event EventHandler<CommandEventArgs> ExecuteSuccessed;

        /// <summary>
        /// バインドするリボン用コントロールにバインドするリボン用コマンドの送出失敗時に発生するイベント。
        /// </summary>
        public event EventHandler<CommandExceptionEventArgs> ExecuteFailed;

        /// <summary>
        /// バインドするリボン用コントロールにバインドするリボン用コマンドの送出完了時に発生するイベント。
        /// </summary>
        public event EventHandler<CommandEventArgs> ExecuteCompleted;
        #endregion
        #region properties

        /// <summary>
        /// バインドする<see cref="RibbonControl" />
        /// </summary>
        public TControl Control
        {
            get;
        }

        /// <summary>
        /// Explicit interface implementation returning the same control typed as RibbonControl, so
        /// code holding only IRibbonControlCommandBinder can reach it.
        /// </summary>
        RibbonControl IRibbonControlCommandBinder.Control
        {
            get
            {
                return this.Control;
            }
        }

        /// <summary>
        /// <see cref="Control"/>にバインドする<see cref="ICommand"/>
        /// </summary>
        public ICommand Command
        {
            get;
        }

        /// <summary>
        /// <see cref="Command"/>に渡すパラメータの取得をおこなうデリゲート
        /// </summary>
        protected Func<TParam> ParameterProvider
        {
            get;
        }
        #endregion
        #region construct

        /// <summary>
        /// 内部ステートの初期化。
        /// </summary>
        protected RibbonControlCommandBinder (TControl control, ICommand command, Func<TParam> parameterProvider) : base ()
        {
            this.Control = control;
            this.Command = command;
            this.ParameterProvider = parameterProvider;
            return;
        }
        #endregion
        #region methods

        /// <summary>
        /// コマンド送出時の引数を<see cref="ParameterProvider"/>から取得する。
        /// </summary>
        /// <returns>引数</returns>
        protected TParam GetParameter ()
        {
            // The provider is invoked on every call, so CanExecute and Execute each see the value
            // current at that moment rather than one captured at bind time.
            return this.GetParameter (this.ParameterProvider);
        }

        /// <summary>
        /// リボン用コントロールの解放時に、対応するリボンコマンドの実行可否イベント解除処理を登録する。
        /// </summary>
        protected void BindEnabled ()
        {
            // Kept in a local so the removal registered below detaches the same handler that was
            // added here.
            var commandCanExecuteChanged = this.GetCanExecuteHandler ();
            // Subscribing does not set Enabled itself; the control keeps its current state until
            // the command raises CanExecuteChanged or CanExecute is called.
            this.Command.CanExecuteChanged += commandCanExecuteChanged;

            // Unsubscribing when this binder is disposed stops later CanExecuteChanged
            // notifications from writing to the control's Enabled.
            this.Disposed += (sender, e) => {
                this.Command.CanExecuteChanged -= commandCanExecuteChanged;
            };
            return;
        }

        /// <summary>
        /// リボン用コントロールの解放された時の処理を登録する。
        /// </summary>
        protected void BindDispose ()
        {
            // The control's Disposed is forwarded to this binder's Dispose, so the binder is
            // disposed together with the control.
            var disposed = this.GetDisposeHandler ();

            this.Control.Disposed += disposed;

            // Detaching from the control covers the case where the binder is disposed first, for
            // example through the manager's Unbind, while the control lives on.
            this.Disposed += (sender, e) => {
                this.Control.Disposed -= disposed;
            };
            return;
        }

        /// <summary>
        /// リボン用コントロールからリボン用コマンドを送出するイベントハンドラの生成処理。
        /// </summary>
        /// <returns>生成したイベントハンドラ</returns>
        protected RibbonControlEventHandler GetExecuteHandler ()
        {
            // ボタンクリック時に実行するイベントハンドラ
            return new RibbonControlEventHandler ((sender, e) => {
                // Every click goes through Execute, so click-triggered runs raise the same
                // success, failure and completion events, and a failure propagates out of this
                // handler.
                this.Execute ();
                return;
            });
        }

        /// <summary>
        /// リボン用コマンドの実行可否のイベントハンドラをリボン用コントロールのEnabledに設定する処理。
        /// </summary>
        /// <returns>生成したイベントハンドラ</returns>
        private EventHandler GetCanExecuteHandler ()
        {
            // Sender and arguments are ignored; any notification triggers a full re-query of
            // CanExecute with a freshly read parameter.
            return new EventHandler ((sender, e) => {
                this.CanExecute ();
                return;
            });
        }

        /// <summary>
        /// リボン用コントロールが解放されたら、このバインドを解放するイベントハンドラを生成する処理。
        /// </summary>
        /// <returns>生成したイベントハンドラ</returns>
        private EventHandler GetDisposeHandler ()
        {
            return new EventHandler ((sender, e) => {
                this.Dispose ();
                return;
            });
        }

        /// <summary>
        /// 指定したデリゲートに応じた引数の取得をおこなう。
        /// </summary>
        private T GetParameter<T> (Func<T> parameterProvider)
        {
            // A missing provider is allowed: the command then receives default(T), for example
            // null for a reference type or 0 for int.
            if (parameterProvider != null) {
                return parameterProvider ();
            }
            return default(T);
        }
        #endregion
        #region implements IRibbonControlCommandBinder

        /// <summary>
        /// 結びついたリボン用コントロールの<see cref="RibbonControl.Enabled"/>を確認する。
        /// </summary>
        public virtual void CanExecute ()
        {
            var control = this.Control;
            // Enabled is overwritten on every call, so any Enabled value set elsewhere on the
            // control is replaced by the command's answer.
            control.Enabled = this.Command.CanExecute (this.GetParameter ());
            return;
        }

        /// <summary>
        /// <see cref="Command" />に実行可否の変更を通知する。
        /// </summary>
        public virtual void RaiseCanExecuteChanged ()
        {
            // ICommand offers no way to raise CanExecuteChanged from outside, so only a
            // CommandBase can be asked to raise it; for that type the refresh goes through the
            // command's own RaiseCanExecuteChanged.
            switch (this.Command)
            {
                case CommandBase command:
                    command.RaiseCanExecuteChanged ();
                    break;

                // Any other command is queried directly and its result written to Enabled, without
                // notifying other listeners of the command.
                default:
                    this.CanExecute ();
                    break;
            }
            return;
        }

        /// <summary>
        /// <see cref="Command" />を呼び出す。
        /// </summary>
        public virtual void Execute ()
        {
            var command = this.Command;
            try
            {
                // An exception thrown by an ExecuteSuccessed handler is also caught below and
                // reported through ExecuteFailed.
                command.Execute (this.GetParameter ());
                this.OnExecuteSuccessed (new CommandEventArgs(command));
            }
            catch (Exception ex)
            {
                this.OnExecuteFailed (new CommandExceptionEventArgs (command, ex));
                // Rethrown with its original stack after listeners are notified, so the caller,
                // such as the click handler, still sees the failure.
                throw;
            }
            finally
            {
                // Runs on both paths. On success the order is Successed, then Completed. On
                // failure the order is Failed, then Completed, and then the exception leaves
                // Execute.
                this.OnExecuteCompleted (new CommandEventArgs (command));
            }
            return;
        }

        /// <summary>
        /// <see cref="ExecuteSuccessed" />イベントを発生させる。
        /// </summary>
        /// <param name="e">パラメータ</param>
        protected virtual void OnExecuteSuccessed (CommandEventArgs e)
        {
            // Handlers receive this binder as sender, which the manager's relay handlers cast back
            // to IRibbonControlCommandBinder.
            this.ExecuteSuccessed?.Invoke (this, e);
            return;
        }

        /// <summary>
        /// <see cref="ExecuteFailed" />イベントを発生させる。
        /// </summary>
        /// <param name="e">パラメータ</param>
        protected virtual void OnExecuteFailed (CommandExceptionEventArgs e)
        {
            this.ExecuteFailed?.Invoke (this, e);
            return;
        }

        /// <summary>
        /// <see cref="ExecuteCompleted" />イベントを発生させる。
        /// </summary>
        /// <param name="e">パラメータ</param>
        protected virtual void OnExecuteCompleted (CommandEventArgs e)
        {
            this.ExecuteCompleted?.Invoke (this, e);
            return;
        }
        #endregion
    }
}
