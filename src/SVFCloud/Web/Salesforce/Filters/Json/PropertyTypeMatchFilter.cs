using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// プロパティーの型を絞ることができるマッチフィルター
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PropertyTypeMatchFilter<T> : PropertyMatchFilter
    {
        /// <summary>
        /// 値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected abstract bool MatchTypeFilter(T value);


        /// <summary>
        /// 値もマッチしているかチェックする
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override bool MatchValueFilter(object value)
        {
            // A value of another type, or null, never matches rather than throwing.
            if (value is T)
            {
                return MatchTypeFilter((T)value);
            }

            return false;
        }
    }
}
