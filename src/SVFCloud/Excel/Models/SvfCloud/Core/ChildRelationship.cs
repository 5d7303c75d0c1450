namespace SVFCloud.Excel.Models.SvfCloud.Core
{
    using System;

    /// <summary>
    /// 子リレーションシップの情報を格納するオブジェクト
    /// </summary>
    public class ChildRelationship
    {
        /// <summary>
        /// ラベル
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 子標準オブジェクト名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// リレーション名
        /// </summary>
        public string RelationshipName { get; set; }

        /// <summary>
        /// 親標準オブジェクトに直接取得可能か
        /// </summary>
        public Boolean Fetchable { get; set; }
    }
}
