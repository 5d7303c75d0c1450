using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// Json/IJsonFilter
    /// </summary>
    public interface IJsonFilter
    {
        /// <summary>
        /// Filter
        /// </summary>
        /// <param name="json">target</param>
        /// <returns>result</returns>
        FilterResult Filter(DynamicJson json);
    }
}
