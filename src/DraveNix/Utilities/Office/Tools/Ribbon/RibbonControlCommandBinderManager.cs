/*
 * Creates and tracks binders for ribbon buttons and split buttons, keeping a list that pairs each
 * binder with the control it was bound to. Bind builds the binder and optionally hooks a
 * can-execute refresh after each successful run. AddBinder then stores the binder and relays its
 * three execution events as the manager's own events carrying the binder. When the binder is an
 * EventDisposable, AddBinder also removes it from the list once it raises Disposed. Unbind,
 * RaiseCanExecuteChanged and CheckExecute find binders by control through FindBinder, and the
 * parameterless overloads cover every binder. Disposing the manager disposes each tracked binder
 * and sets the list to null, after which lookups yield nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Microsoft.Office.Tools.Ribbon;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    /// <summary>
    /// Office.Tools.Ribbonのコントロールとコマンドをバインドするインスタンスを管理する。
    /// </summary>
    public class RibbonControlCommandBinderManager : Disposable
    {
        #region constants, enums

        /// <summary>
        /// Keeps the control passed to Bind next to its binder, so FindBinder can match on it by
        /// reference.
        /// </summary>
        private class BinderContext
        {
            public RibbonControl Control
            {
                get;
            }
            public IRibbonControlCommandBinder Binder
            {
                get;
            }
            public BinderContext (RibbonControl control, IRibbonControlCommandBinder binder)
            {
                this.Control = control;
                this.Binder = binder;
            }
        }
        #endregion
        #region events

        /// <summary>
        /// バインドコマンドの送出成功イベント。
        /// </summary>
        public event EventHandler<BinderEventArgs> ExecuteSuccessed;

        /// <summary>
        /// バインドコマンドの送出失敗イベント。
        /// </summary>
        public event EventHandler<BinderExceptionEventArgs> ExecuteFailed;

        /// <summary>
        /// バインドコマンドの完了イベント。
        /// </summary>
        public event EventHandler<BinderEventArgs> ExecuteCompleted;
        #endregion
        #region members

        /// <summary>
        /// Set to null by ProcessDispose; FindBinder, RemoveBinder and both Bind overloads check
        /// for null before using it.
        /// </summary>
        private IList<BinderContext> binders = new List<BinderContext> ();
        #endregion
        #region methods

        /// <summary>
        /// 指定した<see cref="RibbonButton"/>に指定したリボン用コマンドを結びつける。
        /// </summary>
        /// <typeparam name="T">リボン用コマンドに送出するパラメータの型</typeparam>
        /// <param name="button">コマンドを結びつける対象のボタン</param>
        /// <param name="command">結びつけるリボン用コマンド</param>
        /// <param name="parameter">リボン用コマンドに送出するパラメータ</param>
        /// <param name="afterRaiseCanExecuteChanged">false: 実行可否の変更チェックを行わない、true: 実行可否の変更をチェックする</param>
        /// <returns>コマンドとボタンをバインドするインスタンス</returns>
        public IRibbonControlCommandBinder Bind<T> (RibbonButton button, ICommand command, Func<T> parameter, bool afterRaiseCanExecuteChanged = true)
        {
            // Binding after disposal throws rather than returning null.
            this.CheckDisposed ();
            if (this.binders == null) {
                return null;
            }
            // A null button yields null without creating anything, and a null result from the
            // button's Bind is passed back without storing anything.
            var binder = button?.Bind (command, parameter);
            if (binder == null) {
                return null;
            }

            if (afterRaiseCanExecuteChanged) {
                // Subscribed before AddBinder adds its relays, so after a successful run the
                // can-execute refresh runs before the manager raises ExecuteSuccessed.
                binder.ExecuteSuccessed += this.BinderRaiseCanExecuteChanged;
            }

            return this.AddBinder (button, binder);
        }

        /// <summary>
        /// 指定した<see cref="RibbonSplitButton"/>に指定したリボン用コマンドを結びつける。
        /// </summary>
        /// <typeparam name="T">リボン用コマンドに送出するパラメータの型</typeparam>
        /// <param name="button">コマンドを結びつける対象のボタン</param>
        /// <param name="command">結びつけるリボン用コマンド</param>
        /// <param name="parameter">リボン用コマンドに送出するパラメータ</param>
        /// <param name="afterRaiseCanExecuteChanged">false: 実行可否の変更チェックを行わない、true: 実行可否の変更をチェックする</param>
        /// <returns>コマンドとボタンをバインドするインスタンス</returns>
        public IRibbonControlCommandBinder Bind<T> (RibbonSplitButton button, ICommand command, Func<T> parameter, bool afterRaiseCanExecuteChanged = true)
        {
            this.CheckDisposed ();
            if (this.binders == null) {
                return null;
            }
            var binder = button?.Bind (command, parameter);
            if (binder == null) {
                return null;
            }

            if (afterRaiseCanExecuteChanged) {
                // Same ordering as the RibbonButton overload: the refresh handler precedes the
                // manager's relays.
                binder.ExecuteSuccessed += this.BinderRaiseCanExecuteChanged;
            }

            return this.AddBinder (button, binder);
        }

        /// <summary>
        /// リボン用コントロールとコマンドのバインド解除を行う。
        /// </summary>
        /// <param name="binder">リボン用コントロールとコマンドをバインドするインスタンス</param>
        public void Unbind (IRibbonControlCommandBinder binder)
        {
            // This only disposes the binder and ignores null. For an EventDisposable binder, the
            // Disposed handler registered in AddBinder is what removes its entry from the list.
            if (binder != null) {
                binder.Dispose ();
            }
        }

        /// <summary>
        /// リボン用コントロールのコマンドのバインド解除を行う。
        /// </summary>
        /// <param name="control">バインド解除するリボンコントロール</param>
        public void Unbind (RibbonControl control)
        {
            if (control == null) {
                return;
            }

            // ToList takes a snapshot of the matches first, because each Dispose can remove its
            // entry from binders through RemoveBinder while the query is still reading that list.
            this.FindBinder (control)
                .ToList ()
                .ForEach ((b) => b.Dispose ());
        }

        /// <summary>
        /// バインドしているリボン用コマンドに紐づく実行可否の変更を実施する。
        /// </summary>
        public void RaiseCanExecuteChanged ()
        {
            // Passing null to FindBinder selects every tracked binder regardless of control.
            this.FindBinder (null)
                .ForEach ((b) => b.RaiseCanExecuteChanged ());
        }

        /// <summary>
        /// バインド先のリボン用コントロールに紐づくリボン用コマンドに紐づく実行可否の変更を実施する。
        /// </summary>
        /// <param name="control">バインドしているリボン用コントロール</param>
        public void RaiseCanExecuteChanged (RibbonControl control)
        {
            if (control == null) {
                return;
            }

            this.FindBinder (control)
                .ForEach ((b) => b.RaiseCanExecuteChanged ());
        }

        /// <summary>
        /// バインドしているリボン用コマンドの実行可否を確認する。
        /// </summary>
        public void CheckExecute ()
        {
            // Re-queries CanExecute on every tracked binder, writing the results to each control's
            // Enabled.
            this.FindBinder (null)
                .ForEach ((b) => b.CanExecute ());
        }

        /// <summary>
        /// バインド先のリボン用コントロールに紐づくリボン用コマンドの実行可否を確認する。
        /// </summary>
        /// <param name="control">バインドしているリボン用コントロール</param>
        public void CheckExecute (RibbonControl control)
        {
            if (control == null) {
                return;
            }

            this.FindBinder (control)
                .ForEach ((b) => b.CanExecute ());
        }

        /// <summary>
        /// 解放処理内容チェック。
        /// </summary>
        protected void CheckDisposed ()
        {
            if (this.IsDisposed ()) {
                throw new ObjectDisposedException (this.GetType ().Name);
            }
        }

        /// <summary>
        /// リボン用コントロールに紐づくバインドインスタンスを検索する。
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <returns>バインドインスタンスのコレクション。バインド先を検索できなかった場合は、空のコレクション。</returns>
        protected IEnumerable<IRibbonControlCommandBinder> FindBinder (RibbonControl control)
        {
            // After disposal the list is null and an empty sequence is returned, so the lookups do
            // nothing.
            if (this.binders == null) {
                return Enumerable.Empty<IRibbonControlCommandBinder> ();
            }

            if (control == null) {
                return this.binders
                    .Select (c => c.Binder);
            }

            // The result is a lazy query over the live list, evaluated each time it is enumerated;
            // a control bound twice yields both binders, in binding order.
            return this.binders
                .Where ((c) => c.Control == control)
                .Select ((c) => c.Binder);
        }

        /// <summary>
        /// バインダーリストに要素を追加する。
        /// </summary>
        /// <param name="control">結びつけ対象ののコントロールインスタンス</param>
        /// <param name="binder">結びつけインスタンス</param>
        /// <returns>追加した結びつけインスタンス</returns>
        protected IRibbonControlCommandBinder AddBinder (RibbonControl control, IRibbonControlCommandBinder binder)
        {
            this.binders.Add (new BinderContext (control, binder));
            // These relays turn each binder event into a manager event carrying the binder, so one
            // subscriber on the manager sees the runs of every bound control.
            binder.ExecuteSuccessed += this.BinderExecuteSuccessed;
            binder.ExecuteFailed += this.BinderExecuteFailed;
            binder.ExecuteCompleted += this.BinderExecuteCompleted;
            switch (binder)
            {
                // Only EventDisposable binders are removed automatically on dispose; any other
                // implementation stays in the list until the manager itself is disposed.
                case EventDisposable disposable:
                    disposable.Disposed += (sender, e) => { this.RemoveBinder (binder); };
                    break;
            }
            return binder;
        }

        /// <summary>
        /// バインダーリストの要素を削除する。
        /// </summary>
        /// <param name="binder">削除対象のバインダー</param>
        /// <returns>削除対象のバインダー。対象が存在しない場合は、null。</returns>
        protected IRibbonControlCommandBinder RemoveBinder (IRibbonControlCommandBinder binder)
        {
            // Matches by reference to the binder; the null-conditional lookup returns null after
            // disposal, when the list is gone.
            var ctx = this.binders?.FirstOrDefault(c => c.Binder == binder);
            if (ctx == null) {
                return null;
            }

            this.binders.Remove (ctx);
            return binder;
        }

        /// <summary>
        /// Relies on binders passing themselves as sender, as
        /// RibbonControlCommandBinder.OnExecuteSuccessed does.
        /// </summary>
        private void BinderRaiseCanExecuteChanged (object sender, CommandEventArgs e)
        {
            ((IRibbonControlCommandBinder)sender).RaiseCanExecuteChanged ();
        }

        private void BinderExecuteSuccessed (object sender, CommandEventArgs e)
        {
            this.OnExecuteSuccessed (new BinderEventArgs ((IRibbonControlCommandBinder)sender));
        }

        private void BinderExecuteFailed (object sender, CommandExceptionEventArgs e)
        {
            // Only the exception is carried over from the binder's event data.
            this.OnExecuteFailed (new BinderExceptionEventArgs ((IRibbonControlCommandBinder)sender, e.Exception));
        }

        private void BinderExecuteCompleted (object sender, CommandEventArgs e)
        {
            this.OnExecuteCompleted (new BinderEventArgs ((IRibbonControlCommandBinder)sender));
        }

        /// <summary>
        /// 送出成功時の処理。
        /// </summary>
        /// <param name="e">取り扱いデータ</param>
        protected void OnExecuteSuccessed (BinderEventArgs e)
        {
            this.ExecuteSuccessed?.Invoke (this, e);
        }

        /// <summary>
        /// 送出失敗時の処理。
        /// </summary>
        /// <param name="e">取り扱いデータ</param>
        protected void OnExecuteFailed (BinderExceptionEventArgs e)
        {
            this.ExecuteFailed?.Invoke (this, e);
        }

        /// <summary>
        /// 送出処理完了時の処理。
        /// </summary>
        /// <param name="e">取り扱いデータ</param>
        protected void OnExecuteCompleted (BinderEventArgs e)
        {
            this.ExecuteCompleted?.Invoke (this, e);
        }

        /// <summary>
        /// <see cref="Disposable.Dispose(bool)"/>から呼び出され、解放処理を行う場合の処理。
        /// </summary>
        /// <param name="disposing"><see cref="Disposable.Dispose()"/>経由か</param>
        protected override void ProcessDispose (bool disposing)
        {
            base.ProcessDispose (disposing);

            // The list is detached and nulled before the binders are disposed. If a binder's
            // disposal calls back into RemoveBinder, it finds no list and returns instead of
            // removing from the list this loop is walking.
            var list = this.binders;
            this.binders = null;
            list.ForEach ((c) => c.Binder.Dispose ());
            return;
        }
        #endregion
    }
}
