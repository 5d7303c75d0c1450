/*
 * Handles the number-item command by calling the inherited AddItem with the type "number" and an
 * empty string.
 */
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 数値項目追加処理
    /// </summary>
    public class AddNumberCommand : AbstractChangeItemCommand
    {
        protected override void DoExecute(Spreadsheet param)
        {
            AddItem(param, "number", "");
        }
    }
}
