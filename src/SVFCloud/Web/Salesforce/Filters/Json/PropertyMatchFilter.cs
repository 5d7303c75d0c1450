using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// 指定プロパティーの値で判定するフィルター
    /// </summary>
    public abstract class PropertyMatchFilter : JsonMatchFilter
    {
        /// <summary>
        /// 名前を定義するプロパティー
        /// </summary>
        protected static readonly DynamicProperty<string> NAME_PROPERTY = DynamicProperty.Create<string>("name");



        /// <summary>
        /// 出力に含まれる特定項目の名前
        /// </summary>
        public string Name { get; set; }



        /// <summary>
        /// 値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected abstract bool MatchValueFilter(object value);


        /// <summary>
        /// 名前指定取得するプロパティーを指定時チェックの処理を実行
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool MatchFilter(DynamicJson item)
        {
            // Name selects the record property that is tested, and its value is passed through
            // without conversion.
            return MatchValueFilter(item.Get(this.Name));
        }


        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected override void Apply(DynamicJson json, JsonFilterFactory factory)
        {
            base.Apply(json, factory);
            // Name is read after the match and unmatch settings.
            this.Name = NAME_PROPERTY.Get(json);
        }
    }
}
