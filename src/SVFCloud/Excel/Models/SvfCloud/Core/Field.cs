namespace SVFCloud.Excel.Models.SvfCloud.Core
{
    /// <summary>
    /// 標準項目の情報を格納するオブジェクト
    /// </summary>
    public class Field
    {
        /// <summary>
        /// ラベル
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// API参照名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// データ型
        /// </summary>
        public string type { get; set; }
    }
}
