namespace SVFCloud.Word.App.Commands
{
    public partial class AddBarcodeCommand
    {
        /// <summary>
        /// バーコードの種類(<see cref="Model.Fields.SvfBarcodeField.SymbolType"/> の名前)。
        /// リボンのボタンの Tag から設定されます。
        /// </summary>
        public string Symbol { get; set; }
    }
}
