/*
 * Inserts a text item field at the caret or converts the enclosing field, through the shared
 * add-or-edit flow.
 */
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.App.Commands
{
	/// <summary>
	/// テキスト置換・追加
	/// </summary>
	public class AddTextCommand : AbstractChangeItemCommand<SvfTextField>
	{
		#region コマンド
		/// <summary>
		/// コマンド実行
		/// </summary>
		/// <param name="param">ドキュメントコンテント</param>
		protected override void DoExecute(DocumentContent param)
		{
			// SvfTextField.Create builds the field used for either the add or the edit.
			ChangeItemField(Messages.ITEM_TEXT_TYPE_TEXT, param, SvfTextField.Create);
		}
		#endregion
	}
}
