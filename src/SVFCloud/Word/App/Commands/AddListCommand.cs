/*
 * Inserts a list start field at the caret. It never converts an existing field, and it refuses to
 * run when the caret is inside a field.
 */
using Microsoft.Office.Interop.Word;
using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Resources;
using System;
using DraveNix.Utilities.Office.Interop.Word;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// リストアイテム置換・追加
    /// </summary>
    public class AddListCommand : AbstractChangeItemCommand<SvfListStartField>
	{
		#region AbstractItemCommand 実装

		/// <summary>
		/// コマンド処理前の事前チェック処理
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		/// <exception cref="T:System.OperationCanceledException"/>
		protected override void BeforeExecute(DocumentContent param)
		{
			// The base checks run first: document present, not protected, and selection collapsed.
			base.BeforeExecute(param);
			// A caret inside any field is rejected, so a list start field is never placed within
			// another field.
			if (param.Selection.Range.GetOuterField() != null) {
				MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_ADD_ITEM_IN_RANGE, icon: MessageBoxIconType.Warning);
				throw new OperationCanceledException();
			}
		}
		#endregion

		#region コマンド
		/// <summary>
		/// コマンド実行
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		protected override void DoExecute(DocumentContent param)
		{
			// リスト挿入 
			AddItemField(string.Format(Messages.ITEM_TEXT_ADD, Messages.ITEM_TEXT_TYPE_LIST), param, SvfListStartField.Create);
		}
		#endregion
	}

}
