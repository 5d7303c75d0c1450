/*
 * Inverts the result of a single inner filter, which the factory builds from the JSON 'value'
 * object.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    using Codeplex.Data;

    public class NotFilter : JsonFilter {
        protected readonly DynamicProperty <DynamicJson> VALUE_PROPERTY = DynamicProperty.Create<DynamicJson>("value");

        public IJsonFilter Value { get; set; }

        public override FilterResult Filter (DynamicJson json) {
            var value = Value;
            if (value == null) return FilterResult.None;

            // Accept and Deny swap. A None from the inner filter stays None, so undecided input
            // stays undecided.
            switch (value.Filter(json)) {
                case FilterResult.Accept: return FilterResult.Deny;
                case FilterResult.Deny: return FilterResult.Accept;
            }

            return FilterResult.None;
        }

        protected override void Apply (DynamicJson json, JsonFilterFactory factory) {
            base.Apply (json, factory);

            var value = VALUE_PROPERTY.Get(json);
            // Without a 'value' object the inner filter is cleared, and Filter then returns None.
            if (value != null) {
                Value = factory.Create (value);
            } else {
                Value = null;
            }
        }
    }
}
