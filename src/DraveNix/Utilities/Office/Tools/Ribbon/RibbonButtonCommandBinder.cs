/*
 * Two concrete binders, one for RibbonButton and one for RibbonSplitButton, run the bound command
 * when the control is clicked. Each constructor wires three things in order: the control's Enabled
 * to the command's CanExecuteChanged, the Click event to Execute, and the control's Disposed to
 * the binder's Dispose. These bindings use members the base constructor has already stored.
 * BindClick keeps its handler in a local so that the same delegate is detached when the binder is
 * disposed.
 */
using System;
using System.Windows.Input;

using Microsoft.Office.Tools.Ribbon;
using DraveNix.Utilities.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    /// <summary>
    /// リボン用ボタンを実行するリボン用コマンドをバインドする。
    /// </summary>
    /// <typeparam name="TParam">リボン用コマンドに渡すパラメータ</typeparam>
    public class RibbonButtonCommandBinder<TParam> : RibbonControlCommandBinder<RibbonButton, TParam>
    {
        #region construct

        /// <summary>
        /// 初期化時の処理。
        /// </summary>
        /// <param name="control">バインド対象のリボン用ボタンコントロール</param>
        /// <param name="command">実行対象のリボン用コマンド</param>
        /// <param name="parameterProvider">リボン用コマンドに渡すパラメータ</param>
        public RibbonButtonCommandBinder (RibbonButton control, ICommand command, Func<TParam> parameterProvider) : base (control, command, parameterProvider)
        {
            // Runs after the base constructor has stored Control, Command and the parameter
            // provider, which these bindings read.
            this.BindEnabled ();
            this.BindClick ();
            this.BindDispose ();
        }
        #endregion
        #region method

        /// <summary>
        /// リボン用ボタンクリック時イベントのバインド処理の実施、及び解除処理を登録する。
        /// </summary>
        private void BindClick ()
        {
            // イベントハンドラ
            var buttonClick = this.GetExecuteHandler ();

            // イベントハンドラの登録
            this.Control.Click += buttonClick;

            // Registered on this binder's Disposed, so once the binder is disposed, including
            // through the control's own disposal, clicks no longer run the command.
            this.Disposed += (sender, e) => {
                // イベントハンドラの削除
                this.Control.Click -= buttonClick;
            };
            return;
        }
        #endregion
    }

    /// <summary>
    /// リボン用スプリットボタンを実行するリボン用コマンドをバインドする。
    /// </summary>
    /// <typeparam name="TParam">リボン用コマンドに渡すパラメータ</typeparam>
    public class RibbonSplitButtonCommandBinder<TParam> : RibbonControlCommandBinder<RibbonSplitButton, TParam>
    {
        #region construct

        /// <summary>
        /// 初期化時の処理。
        /// </summary>
        /// <param name="control">バインド対象のリボン用スプリットボタンコントロール</param>
        /// <param name="command">実行対象のリボン用コマンド</param>
        /// <param name="parameterProvider">リボン用コマンドに渡すパラメータ</param>
        public RibbonSplitButtonCommandBinder (RibbonSplitButton control, ICommand command, Func<TParam> parameterProvider) : base (control, command, parameterProvider)
        {
            // Same wiring as the RibbonButton binder; only the control type differs.
            this.BindEnabled ();
            this.BindClick ();
            this.BindDispose ();
        }
        #endregion
        #region method

        /// <summary>
        /// リボン用ボタンクリック時イベントのバインド処理の実施、及び解除処理を登録する。
        /// </summary>
        private void BindClick ()
        {
            // イベントハンドラ
            var buttonClick = this.GetExecuteHandler ();

            // イベントハンドラの登録
            this.Control.Click += buttonClick;

            // Detaches the click handler when the binder is disposed, as in the RibbonButton
            // binder.
            this.Disposed += (sender, e) => {
                // イベントハンドラの削除
                this.Control.Click -= buttonClick;
            };
            return;
        }
        #endregion
    }
}
