/*
 * Base class for comparison filters. Apply reads a required decimal threshold from the JSON
 * 'value' property, and subclasses compare a property's decimal against it.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    using Codeplex.Data;
    using System;

    public abstract class PropertyNumberMatchFilter : PropertyTypeMatchFilter<decimal> {
        protected readonly DynamicProperty<decimal> VALUE_PROPERTY = DynamicProperty.Create<decimal>("value");
        
        public decimal Value { get; set; }

        protected override void Apply (DynamicJson json, JsonFilterFactory factory) {
            base.Apply (json, factory);

            // Reads the raw value dynamically: a missing property raises ArgumentNullException,
            // and any non-decimal, such as a string, raises ArgumentException naming its type.
            dynamic value = json.Get(VALUE_PROPERTY.Name);
            if (value is decimal) Value = ((decimal) value);
            else if (value is null) throw new ArgumentNullException ("value", "'value' property is required.");
            else throw new ArgumentException ($"Invalid 'value' property type: {value}({value.GetType()})", "value");
        }
    }
}
