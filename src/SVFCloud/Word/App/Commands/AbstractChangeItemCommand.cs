/*
 * Base for commands that insert an SVF item field at the caret or convert the field around it to
 * another item type. BeforeExecute stops the command by alerting and throwing
 * OperationCanceledException when there is no document, the document is protected, or text is
 * selected. ChangeItemField then adds a new field when the caret is outside any field, and edits
 * the enclosing field otherwise. Both paths run the Word change through ExecuteRecord under a
 * formatted title. Login always returns true and ShowLoginContinue does nothing. Subclasses supply
 * the factory and may override the edit rule and the copy step.
 */
using Microsoft.Office.Interop.Word;
using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.Resources;
using System;
using System.Windows.Forms;
using DraveNix.Utilities.Office.Interop.Word;

namespace SVFCloud.Word.App.Commands
{
    public abstract class AbstractChangeItemCommand<ItemField> : AbstractItemCommand<DocumentContent> where ItemField : SvfItemField
	{
		#region AbstractItemCommand 実装

		/// <summary>
		/// コマンド処理前の事前チェック処理
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		/// <exception cref="T:System.OperationCanceledException"/>
		protected override void BeforeExecute(DocumentContent param)
		{
			if (param == null) {
				MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_NO_DOCUMENT, icon: MessageBoxIconType.Warning);
				throw new OperationCanceledException();
			}
			if (param.IsDocumentProtected()) {
				MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_PROTECTION, icon: MessageBoxIconType.Warning);
				throw new OperationCanceledException();
			}
			// Runs only after the null and protection checks, so the base never receives a null
			// param.
			base.BeforeExecute(param);
			// A collapsed selection is a bare caret; any selected text cancels the command.
			if (!param.IsSelectionCollapse()) {
				MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_CHANGE_ITEM_ON_SELECTION, icon: MessageBoxIconType.Warning);
				throw new OperationCanceledException();
			}
		}
		/// <summary>
		/// コマンド処理後の処理
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		protected override void AfterExecute(DocumentContent param)
		{
			base.AfterExecute(param);
			// Runs after the base post-processing and returns keyboard focus to the document's
			// selection.
			param.Selection.SetFocus();
		}
		/// <summary>
		/// ログイン有無
		/// </summary>
		/// <returns>ログイン有無</returns>
		protected override bool Login()
		{
			return true;
		}
		/// <summary>
		/// コマンド処理前にログインが必要な場合に出す「続行」確認メッセージ表示有無
		/// </summary>
		protected override void ShowLoginContinue()
		{
		}
		#endregion

		#region 拡張メソッド		

		/// <summary>
		/// アイテムフィールドをチェインジ
		/// </summary>
		/// <param name="itemLabel">アイテムラベル</param>
		/// <param name="content">コンテント</param>
		/// <param name="factory">アイテムフィールド生成メソッド</param>
		protected virtual void ChangeItemField(string itemLabel, DocumentContent content, Func<ItemField> factory)
		{
			// A null result means the caret is not inside any field, which picks the add path over
			// the edit path.
			var field = content.Selection.Range.GetOuterField();
			// The item label is formatted into either the add title or the change-to title, which
			// is passed on to ExecuteRecord.
			if (field == null) AddItemField(string.Format(Messages.ITEM_TEXT_ADD, itemLabel), content, factory);
			else EditItemField(string.Format(Messages.ITEM_TEXT_CHANGE_TO, itemLabel), content, field, factory);
		}
		/// <summary>
		/// アイテムフィールドを追加
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="content">コンテント</param>
		/// <param name="factory">アイテムフィールド生成メソッド</param>
		protected virtual void AddItemField(string title, DocumentContent content, Func<ItemField> factory)
		{
			var itemField = factory();
			var collector = SvfItemFieldNameCollector.Create(content.Document);
			// Replaces the factory's default name with one that does not clash with the item field
			// names already collected from the document.
			itemField.Name = collector.GetUniqueName(itemField.Name);
			var selection = content.Selection;
			// The lambda captures the selection, so the field is inserted at the caret that was
			// current when the command started.
			ExecuteRecord(selection.Application, title, () => itemField.Add(selection));
		}
		/// <summary>
		/// アイテムフィールドを編集
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="content">コンテント</param>
		/// <param name="field">フィールド</param>
		/// <param name="factory">アイテムフィールド生成メソッド</param>
		/// <exception cref="T:System.OperationCanceledException"/>
		protected void EditItemField(string title, DocumentContent content, Field field, Func<ItemField> factory)
		{
			// A null field cancels silently, with no alert.
			if (field == null) {
				throw new OperationCanceledException();
			}
			// A field that is itself nested inside another field is refused.
			if (field.GetOuterField() != null) {
				MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_ITEM_NEST_FIELD, icon: MessageBoxIconType.Warning);
				throw new OperationCanceledException();
			}
			try {
				// Only fields that parse as SvfValueItemField can be converted. If the parser
				// throws WordFieldParseException instead, the catch below handles it.
				if (!(new SvfItemFieldParser().Parse(field) is SvfValueItemField currentItemField)) {
					MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_ITEM_NOT_CONVERT, icon: MessageBoxIconType.Warning);
					throw new OperationCanceledException();
				}
				var newItemField = factory();
				// A false result cancels silently. By the default rule, picking the same type as
				// the current item, such as text on a text field, does nothing.
				if (!CanEditItemField(newItemField, currentItemField)) throw new OperationCanceledException();
				// Binds the new item to the existing Word field before Edit rewrites it.
				EditItemField(newItemField, currentItemField);
				var selection = content.Selection;
				ExecuteRecord(selection.Application, title, () => newItemField.Edit(selection));
			} catch (Models.Word.WordFieldParseException ex) {
				MessageBoxService.Alert(Owner, ex.Message, icon: MessageBoxIconType.Warning);
				// The parse error is shown first and then rethrown as a cancellation that keeps
				// the original exception as its inner exception.
				throw new OperationCanceledException(ex.Message, ex);
			}
		}
		/// <summary>
		/// アイテムフィールド編集可能か
		/// </summary>
		/// <param name="newItem">新しいアイテムフィールド</param>
		/// <param name="currentItem">現在のアイテムフィールド</param>
		/// <returns>編集可能か</returns>
		protected virtual bool CanEditItemField(ItemField newItem, SvfItemField currentItem)
		{
			// Editing is allowed only when the requested type differs from the current one.
			return currentItem.Type != newItem.Type;
		}
		/// <summary>
		/// アイテムフィールドを編集
		/// </summary>
		/// <param name="newItem">新しいアイテムフィールド</param>
		/// <param name="currentItem">現在のアイテムフィールド</param>
		/// <exception cref="T:System.InvalidCastException"/>
		protected virtual void EditItemField(ItemField newItem, SvfItemField currentItem)
		{
			// The existing field is attached before Initial runs, so Initial works on the bound
			// field.
			newItem.SetField(currentItem.Field);
			newItem.Initial();
		}
		#endregion

	}
}
