/*
 * Matches a property whose decimal value is at least the configured Value, so an equal value also
 * matches.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    public class GreaterThanOrEqualToFilter : PropertyNumberMatchFilter {
        public const string TYPE = "GreaterThanOrEqualTo";
        protected override bool MatchTypeFilter (decimal value) {
            return value >= Value;
        }
    }
}
