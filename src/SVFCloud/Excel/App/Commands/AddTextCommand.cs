/*
 * Handles the text-item command by calling the inherited AddItem with the type "text" and an empty
 * string.
 */
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 文字列項目追加処理
    /// </summary>
    public class AddTextCommand : AbstractChangeItemCommand
    {
        protected override void DoExecute(Spreadsheet param)
        {
            AddItem(param, "text", "");
        }
    }
}
