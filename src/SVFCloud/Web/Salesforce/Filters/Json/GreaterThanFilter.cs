/*
 * Accepts a property only when its decimal value is strictly greater than the configured Value.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    public class GreaterThanFilter : PropertyNumberMatchFilter {
        public const string TYPE = "GreaterThan";
        protected override bool MatchTypeFilter (decimal value) {
            return value > Value;
        }
    }
}
