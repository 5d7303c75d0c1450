/*
 * Normalizes an attribute value so that null or empty input falls back to DefaultValue.
 */
namespace SVFCloud.Word.Model.Fields.Attributes
{
    public class SingleEmptyAttribute : SingleAttribute
    {
        public SingleEmptyAttribute(string name, string defaultValue) : base(name, defaultValue)
        {
        }

        public override string ToNormalizedValue(string value)
        {
            // Whitespace-only text counts as non-empty and is returned unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            return DefaultValue;

        }
    }
}
