using System;
using System.Collections.Generic;
using Codeplex.Data;

namespace SVFCloud.Word.Models.Salesforce
{
	/// <summary>
	/// One Salesforce object of the object list; the describe fills Fields, References and
	/// ChildRelationships (values are DynamicJson).
	/// </summary>
	public class SObjectListItem
	{
		public SObjectListItem(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public string Label { get; set; }
		public DynamicJson SObject { get; set; }
		public Dictionary<string, object> Fields { get; set; } = new Dictionary<string, object>();
		public Dictionary<string, object> References { get; set; } = new Dictionary<string, object>();
		public Dictionary<string, object> ChildRelationships { get; set; } = new Dictionary<string, object>();

		public override string ToString()
		{
			return $"{Label} [{Name}]";
		}

		/// <summary>
		/// Orders by label, then by API name.
		/// </summary>
		public class Comparer : IComparer<SObjectListItem>
		{
			public int Compare(SObjectListItem a, SObjectListItem b)
			{
				var result = StringComparer.Ordinal.Compare(a?.Label, b?.Label);
				return result != 0 ? result : StringComparer.Ordinal.Compare(a?.Name, b?.Name);
			}
		}
	}
}
