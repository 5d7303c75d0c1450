/*
 * Accepts a property only when its decimal value is strictly below the configured Value.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    public class LessThanFilter : PropertyNumberMatchFilter {
        public const string TYPE = "LessThan";
        protected override bool MatchTypeFilter (decimal value) {
            return value < Value;
        }
    }
}
