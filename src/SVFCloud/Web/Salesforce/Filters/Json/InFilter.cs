/*
 * Matches a property value against a list of allowed values, which is read from the JSON 'value'
 * array when the filter is applied.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    using Codeplex.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class InFilter : PropertyMatchFilter {
        protected readonly DynamicProperty<IList<object>> VALUE_PROPERTY = DynamicProperty.Create<IList<object>>("value");
        public const string TYPE = "In";

        public IEnumerable<object> Value { get; set; }

        /// <summary>
        /// Uses default object equality, so types must agree: a boxed decimal 1 never equals a
        /// boxed int 1. A null Value list matches nothing.
        /// </summary>
        protected override bool MatchValueFilter (object value) {
            var target = Value;
            if (target != null) {
                var comparer = EqualityComparer<object>.Default;
                foreach (var targetValue in target) {
                    if (comparer.Equals (value, targetValue)) return true;
                }
            }

            return false;
        }

        protected override void Apply (DynamicJson json, JsonFilterFactory factory) {
            base.Apply (json, factory);

            var valueArray = VALUE_PROPERTY.Get(json);
            if (valueArray == null) {
                Value = null;
                return;
            }

            // ToList runs the check at once, so a nested object or array in 'value' fails while
            // the filter is built rather than later during matching.
            Value = valueArray.Select(v => {
                if (v is DynamicJson) {
                    throw new ArgumentException ("'value' element is not native type.", "value");
                }

                return v;
            }).ToList();
        }
    }
}
