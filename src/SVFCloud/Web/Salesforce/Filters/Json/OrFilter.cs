/*
 * Combines child filters in order, and the first child that decides wins.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    using Codeplex.Data;

    public class OrFilter : CompositeMatchFilter {
        public const string TYPE = "Or";

        protected override FilterResult CompositeFilter (DynamicJson json) {
            var filters = Value;
            // Any decisive result is returned as it is, so an early Deny also ends the search.
            // When no child decides, or Value is null, the result is None.
            if (filters != null) foreach (var filter in filters) {
                    var result = filter.Filter (json);
                    if (result != FilterResult.None) return result;
                }

            return FilterResult.None;
        }

        // Or is decided by CompositeFilter, so the boolean match path is never used.
        protected override bool MatchFilter (DynamicJson json) {
            throw new System.NotSupportedException ();
        }
    }
}
