/*
 * Matches a property whose decimal value is at most the configured Value, so an equal value also
 * matches.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    public class LessThanOrEqualToFilterFilter : PropertyNumberMatchFilter {
        public const string TYPE = "LessThanOrEqualTo";

        protected override bool MatchTypeFilter (decimal value) {
            return value <= Value;
        }
    }
}
