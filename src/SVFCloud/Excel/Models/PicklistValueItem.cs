namespace SVFCloud.Excel.Models
{
	/// <summary>
	/// One entry of a picklist field's picklistValues.
	/// </summary>
	public class PicklistValueItem
	{
		public string Label { get; private set; }
		public string Value { get; private set; }

		public static PicklistValueItem Create(dynamic picklistEntry)
		{
			return new PicklistValueItem
			{
				Label = picklistEntry.label(null),
				Value = picklistEntry.value(null)
			};
		}
	}
}
