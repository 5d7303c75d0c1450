/*
 * Inserts a barcode item at the caret or converts the enclosing field to a barcode, using the
 * command's Symbol. Unlike the other item types, a barcode can also be re-applied over an existing
 * barcode when the symbol differs.
 */
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Resources;
using System;
using System.Windows.Forms;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// バーコードアイテム追加コマンド
    /// </summary>
    public partial class AddBarcodeCommand : AbstractChangeItemCommand<SvfBarcodeField>
	{
		#region コマンド
		/// <summary>
		/// コマンド実行
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		protected override void DoExecute(DocumentContent param)
		{
			ChangeItemField(Messages.ITEM_TEXT_TYPE_BARCODE, param, Create);
		}
		/// <summary>
		/// アイテムフィールド生成
		/// </summary>
		/// <returns>アイテムフィールド</returns>
		protected SvfBarcodeField Create()
		{
			// Every barcode this command creates carries the command's current Symbol.
			var itemField = SvfBarcodeField.Create();
			itemField.Symbol = Symbol;
			return itemField;
		}
		/// <summary>
		/// アイテムフィールド編集可能か
		/// </summary>
		/// <param name="newItemField">新しいアイテムフィールド</param>
		/// <param name="currentItem">現在のアイテムフィールド</param>
		/// <returns>編集可能か</returns>
		protected override bool CanEditItemField(SvfBarcodeField newItemField, SvfItemField currentItem)
		{
			// When the types match, the cast is reached only for a current barcode. For example,
			// an existing barcode with the same Symbol returns false, and the command cancels
			// silently.
			return !(currentItem.Type == newItemField.Type) || ((SvfBarcodeField)currentItem).Symbol != newItemField.Symbol;
		}
		/// <summary>
		/// アイテムフィールドを編集
		/// </summary>
		/// <param name="newItemField">新しいアイテムフィールド</param>
		/// <param name="currentItem">現在のアイテムフィールド</param>
		protected override void EditItemField(SvfBarcodeField newItemField, SvfItemField currentItem)
		{
			base.EditItemField(newItemField, currentItem);
			// Symbol is set after the base has attached the field and called Initial, so the
			// command's symbol is applied last.
			newItemField.Symbol = Symbol;
		}
		#endregion
	}
}
