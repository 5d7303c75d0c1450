namespace SVFCloud.Excel.Models.SvfCloud.Core
{
    /// <summary>
    /// 標準オブジェクトの情報を格納するオブジェクト
    /// </summary>
    public class SObject
    {
        /// <summary>
        /// ラベル名
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// API参照名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 取得可能か
        /// </summary>
        public bool queryable { get; set; }

        /// <summary>
        /// JSON形式のオブジェクトを吐き出す処理
        /// </summary>
        /// <returns>JSON列</returns>
        public object ToJson()
        {
            // Fields and child relationships are emitted as empty arrays so the JSON always has
            // the same shape, even before any are added.
            return new { label = label, name = name, fields = new object[0], childRelationships = new object[0] };
        }
    }
}
