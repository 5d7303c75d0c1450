/*
 * Evaluates a list of child filters and passes on their result only when all of them agree. The
 * first child's result is kept, and any later child returning something different yields
 * FilterResult.None at once. A null or empty list also yields None. CompositeMatchFilter.Filter
 * then maps this outcome through the configured match and unmatch settings.
 */
using Codeplex.Data;
using System;
using System.Web;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// And条件フィルター
    /// </summary>
    public class AndFilter : CompositeMatchFilter
    {
        /// <summary>
        /// フィルタータイプ
        /// </summary>
        public const string TYPE = "And";



        /// <summary>
        /// 複合フィルター
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected override FilterResult CompositeFilter(DynamicJson json)
        {
            var list = Value;
            if (list == null)
            {
                return FilterResult.None;
            }

            // Stays null until the first child runs, which is how an empty list is told apart from
            // a real result. With children returning X, X, Y the loop stops at Y and returns None.
            FilterResult? result = null;
            foreach (var item in list)
            {
                var value = item.Filter(json);

                if (result == null)
                {
                    result = value;
                    continue;
                }

                if (result != value)
                {
                    return FilterResult.None;
                }
            }

            if (result == null)
            {
                return FilterResult.None;
            }

            return result.Value;
        }


        /// <summary>
        /// 条件判定
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool MatchFilter(DynamicJson item)
        {
            // Filter is overridden in CompositeMatchFilter and never calls MatchFilter, so this
            // line is not reached when the filter is used through Filter.
            throw new NotSupportedException();
        }
    }
}
