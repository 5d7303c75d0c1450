namespace SVFCloud.Excel.Models.SvfCloud.Core
{
    /// <summary>
    /// 標準オブジェクトの詳細情報を格納するオブジェクト
    /// </summary>
    public class SObjectDescription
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
        /// 持っている標準項目一覧
        /// </summary>
        public Field[] fields { get; set; }

        /// <summary>
        /// 持っている子リレーション一覧
        /// </summary>
        public ChildRelationship[] childRelationships { get; set; }
    }
}
