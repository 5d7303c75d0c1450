/*
 * Provides checks that Excel item commands run before they change a workbook; each returns a
 * message string when the action must stop and null when it may go on. CheckEditMode also executes
 * the control found by Id 182 when that control's state is down. CheckProtectedBook tests
 * protected view, workbook protection, shared editing and sheet protection in that order, and it
 * reports only the first one that fails. ExecuteRecord runs an action while Excel's screen
 * updating is turned off.
 */
using System;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Resources;

using Microsoft.Office.Core;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// ExcelアプリケーションからController運用時のアイテム格納用のベースとなるユーザインターフェースの抽象クラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>
    public abstract class AbstractItemCommand<T> : AbstractControllerCommand<T> {

        /// <summary>
        /// Excelが準備完了状態かを確認するメソッドです。
        /// </summary>
        /// <param name="sheet">編集を行うSpreadsheet情報を保有するインスタンス</param>
        /// <returns>エラーメッセージ。問題がなければnull</returns>
        protected string CheckReady(Spreadsheet sheet) {
            if (!sheet.Application.Ready) {
                return Messages.DIALOG_TEXT_IS_EDIT_MODE;
            }
            return null;
        }

        /// <summary>
        /// 編集モードの状態かを確認するメソッドです。
        /// </summary>
        /// <param name="sheet">編集を行うSpreadsheet情報を保有するインスタンス</param>
        /// <returns>エラーメッセージ。問題がなければnull</returns>
        protected string CheckEditMode(Spreadsheet sheet) {
            if (sheet.IsInEditMode()) {
                return Messages.DIALOG_TEXT_IS_EDIT_MODE;
            }

            // 図形書式設定モードを抜ける
            CommandBarButton shapeAltText = ((_CommandBars)sheet.Application.CommandBars).FindControl(Id: 182) as CommandBarButton;
            // The as cast gives null both when no control is found and when the control is not a
            // CommandBarButton, so this one null test covers both cases.
            if (shapeAltText != null && shapeAltText.State == MsoButtonState.msoButtonDown) {
                shapeAltText.Execute();
            }

            return null;
        }

        /// <summary>
        /// 編集保護状態にあるかを確認するメソッドです。
        /// </summary>
        /// <param name="sheet">編集を行うSpreadsheet情報を保有するインスタンス</param>
        /// <returns>エラーメッセージ。問題がなければnull</returns>
        protected string CheckProtectedBook(Spreadsheet sheet) {
            if (sheet.Application.ActiveProtectedViewWindow != null) {
                return Messages.DIALOG_TEXT_ERR_PROTECTED_VIEW;
            }

            // With no active workbook there is nothing more to check, so the method returns null
            // here before any ActiveWorkbook property is read below.
            if (sheet.Application.ActiveWorkbook == null) {
                return null;
            }

            if (sheet.Application.ActiveWorkbook.ProtectStructure || sheet.Application.ActiveWorkbook.ProtectWindows) {
                return Messages.DIALOG_TEXT_ERR_PROTECTED_BOOK;
            }

            if (sheet.Application.ActiveWorkbook.MultiUserEditing) {
                return Messages.DIALOG_TEXT_ERR_SHARED_BOOK;
            }

            if (sheet.Application.ActiveSheet.ProtectContents) {
                return Messages.DIALOG_TEXT_ERR_PROTECTED_SHEET;
            }

            return null;
        }

        /// <summary>
        /// 指定した内容でのメソッドを実行します。
        /// </summary>
        /// <param name="application">Excelのアプリケーション</param>
        /// <param name="title">メソッド名</param>
        /// <param name="action">実行関数</param>
        protected void ExecuteRecord(Microsoft.Office.Interop.Excel.Application application, string title, Action action) {
            application.ScreenUpdating = false;
            try {
                action();
            } finally {
                // This runs in finally, so an exception from the action does not leave Excel with
                // screen updating turned off.
                application.ScreenUpdating = true;
            }
        }
    }
}
