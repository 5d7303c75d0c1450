/*
 * Turns a JSON filter description into a filter object by switching on its "type" string and
 * handing the JSON to JsonFilter.Parse for the matching class. The factory passes itself along, so
 * composite filters build their nested entries with this same instance. The whole tree is
 * therefore created in one recursive pass.
 */
using Codeplex.Data;
using System;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// JSON ファクトリー
    /// </summary>
    public class JsonFilterFactory
    {
        /// <summary>
        /// フィルターを作成
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public IJsonFilter Create(DynamicJson json)
        {
            // A null description gives a null filter instead of an exception, so callers such as
            // CompositeMatchFilter.Apply may end up holding null entries.
            if (json == null)
            {
                return null;
            }

            var type = json.Get<string>("type");
            // Type names are compared exactly and case-sensitively. A missing or unrecognised
            // type, including null, reaches default and throws InvalidOperationException naming
            // it.
            switch (type)
            {
                case SVFCloud.Web.Salesforce.Filters.Json.EqualFilter.TYPE:
                    return JsonFilter.Parse<EqualFilter>(json, this);
                case "In":
                    return JsonFilter.Parse<InFilter>(json, this);
                case SVFCloud.Web.Salesforce.Filters.Json.RegexFilter.TYPE:
                    return JsonFilter.Parse<RegexFilter>(json, this);
                case SVFCloud.Web.Salesforce.Filters.Json.WildcardFilter.TYPE:
                    return JsonFilter.Parse<WildcardFilter>(json, this);
                case SVFCloud.Web.Salesforce.Filters.Json.AndFilter.TYPE:
                    return JsonFilter.Parse<AndFilter>(json, this);
                case "Or":
                    return JsonFilter.Parse<OrFilter>(json, this);
                case "GreaterThan":
                    return JsonFilter.Parse<GreaterThanFilter>(json, this);
                case "GreaterThanOrEqualTo":
                    return JsonFilter.Parse<GreaterThanOrEqualToFilter>(json, this);
                case "LessThan":
                    return JsonFilter.Parse<LessThanFilter>(json, this);
                case "LessThanOrEqualTo":
                    return JsonFilter.Parse<LessThanOrEqualToFilterFilter>(json, this);
                default:
                    throw new InvalidOperationException("Unknown type: " + type);
            }
        }
    }
}
