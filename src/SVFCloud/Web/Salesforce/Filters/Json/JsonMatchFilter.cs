using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// マッチしたときやしなかったときの挙動を規定するクラス
    /// </summary>
    public abstract class JsonMatchFilter : JsonFilter
    {
        /// <summary>
        /// マッチ時の挙動を定義するプロパティー
        /// </summary>
        protected static readonly DynamicProperty<FilterResult> MATCH_PROPERTY = DynamicProperty.Create<FilterResult>("match", FilterResult.None);
        /// <summary>
        /// アンマッチ時の挙動を定義するプロパティー
        /// </summary>
        protected static readonly DynamicProperty<FilterResult> UNMATCH_PROPERTY = DynamicProperty.Create<FilterResult>("unmatch", FilterResult.None);



        /// <summary>
        /// マッチ時の挙動
        /// </summary>
        public FilterResult Match { get; set; }
        /// <summary>
        /// アンマッチ時の挙動
        /// </summary>
        public FilterResult Unmatch { get; set; }



        /// <summary>
        /// マッチしたか判定する処理
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected abstract bool MatchFilter(DynamicJson item);
        /// <summary>
        /// フィルター判定を行う
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override FilterResult Filter(DynamicJson item)
        {
            // The result is whatever match or unmatch is configured; both default to None when
            // absent.
            return MatchFilter(item) ? Match : Unmatch;
        }

        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected override void Apply(DynamicJson json, JsonFilterFactory factory)
        {
            base.Apply(json, factory);
            // Missing "match" or "unmatch" properties fall back to FilterResult.None.
            this.Match = MATCH_PROPERTY.Get(json);
            this.Unmatch = UNMATCH_PROPERTY.Get(json);
        }
    }
}
