/*
 * Exposes the "value" entry of a field's Props through VALUE_ATTRIBUTE and reads it normalized, so
 * an absent key reads as an empty string.
 */
using System.Collections.Generic;
using IDictProps = System.Collections.Generic.IDictionary<string, string>;

namespace SVFCloud.Word.Model.Fields
{
	public abstract class SvfValueItemField : SvfItemMergeField
	{
		public string Value
		{
			get { return VALUE_ATTRIBUTE.GetNormalizedValue(Props); }
			set
			{
				if (value == null) Props.Remove(VALUE_ATTRIBUTE.Name);
				else Props[VALUE_ATTRIBUTE.Name] = value;
			}
		}

		/// <summary>
		/// Keeps the value across base.Initial(). Because the getter normalizes, a missing entry is
		/// written back as an empty string.
		/// </summary>
		public override void Initial()
		{
			var value = Value;
			base.Initial();

			Value = value;
		}

		public static Attributes.SingleAttribute VALUE_ATTRIBUTE = new Attributes.SingleAttribute("value", string.Empty);
	}
}
