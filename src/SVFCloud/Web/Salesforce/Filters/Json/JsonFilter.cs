using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// JSON フィルター
    /// </summary>
    public abstract class JsonFilter : IJsonFilter
    {
        /// <summary>
        /// 判定処理
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public abstract FilterResult Filter(DynamicJson json);



        /// <summary>
        /// オブジェクトを解析
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T Parse<T>(DynamicJson json, JsonFilterFactory factory = null) where T : JsonFilter, new()
        {
            // Filters are built only through Parse, which applies the configuration right after
            // construction.
            var filter = new T();
            // Without a factory a fresh one is used, so nested filters can always be created.
            filter.Apply(json, factory ?? new JsonFilterFactory());
            return filter;
        }


        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected virtual void Apply(DynamicJson json, JsonFilterFactory factory)
        {
        }
    }
}
