/*
 * Base for filters built from nested filters. Apply reads the "value" array, turns each element
 * into an inner filter through the shared factory, and stores the inner filters in Value. Filter
 * asks the subclass's CompositeFilter for a combined result, then lets a configured Match or
 * Unmatch override it.
 */
using Codeplex.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// 複合条件フィルター
    /// </summary>
    public abstract class CompositeMatchFilter : JsonMatchFilter
    {
        /// <summary>
        /// 値を定義するプロパティー
        /// </summary>
        protected readonly DynamicProperty<IList<DynamicJson>> VALUE_PROPERTY = DynamicProperty.Create<IList<DynamicJson>>("value");


        /// <summary>
        /// 内部フィルター
        /// </summary>
        public IEnumerable<IJsonFilter> Value { get; set; }




        /// <summary>
        /// 複合フィルター
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected abstract FilterResult CompositeFilter(DynamicJson json);


        /// <summary>
        /// 判定を実行
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public override FilterResult Filter(DynamicJson json)
        {
            var composite = CompositeFilter(json);
            // Match and Unmatch act as overrides: a setting other than None replaces the combined
            // result, otherwise the combined result passes through. For example, combined X with
            // Match None gives X, combined X with Match Y gives Y, and combined None with Unmatch
            // None gives None.
            var chain = composite == FilterResult.None ? Unmatch : Match;
            return chain == FilterResult.None ? composite : chain;
        }



        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected override void Apply(DynamicJson json, JsonFilterFactory factory)
        {
            base.Apply(json, factory);

            var list = VALUE_PROPERTY.Get(json);
            if (list == null)
            {
                this.Value = null;
                return;
            }

            // ToList builds every inner filter now, so an unknown type anywhere in the tree throws
            // during Apply rather than at filtering time.
            this.Value = list.Select(factory.Create).ToList();
        }
    }
}
