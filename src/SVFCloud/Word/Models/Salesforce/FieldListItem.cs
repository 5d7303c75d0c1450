using System;
using System.Collections.Generic;
using System.Linq;
using Codeplex.Data;

namespace SVFCloud.Word.Models.Salesforce
{
	/// <summary>
	/// One field of the field selection, with its path from the root object. A field below a
	/// lookup or a child relationship gets the relationship path in front, e.g. "Owner.Name".
	/// </summary>
	public class FieldListItem
	{
		public FieldListItem(DynamicJson field, FieldListItem parent = null)
		{
			FieldDefinition = field;
			Parent = parent;
			var prefix = parent?.RelationshipName == null ? "" : parent.RelationshipName + ".";
			var relationshipName = GetString("relationshipName");
			Label = GetString("label");
			Value = prefix + GetString("name");
			Type = GetString("type");
			ReferenceTo = GetString("childSObject") ?? GetReferenceTo();
			RelationshipName = relationshipName == null ? null : prefix + relationshipName;
		}

		public FieldListItem(DynamicJson field, FieldOptionTypes optType, int optValue, FieldListItem parent = null)
			: this(field, parent)
		{
			// The only option takes a rich text area as its text, so the item is the field itself.
		}

		public FieldListItem Parent { get; private set; }

		public string Value { get; set; }
		public string Label { get; private set; }
		public string LongLabel => Parent == null ? Label : Parent.LongLabel + "." + Label;
		public dynamic FieldDefinition { get; private set; }
		public string Type { get; private set; }
		public string ReferenceTo { get; private set; }
		public string RelationshipName { get; private set; }

		public bool IsReference => Type == "reference" && GetString("relationshipName") != null;
		public bool NamePointing => GetBool("namePointing");
		public bool Polymorphic => GetReferences().Length > 1;
		public bool Required => GetBool("createable") && !GetBool("nillable") && !GetBool("defaultedOnCreate");
		public bool Terminal => !IsReference;
		public bool AutoInserted => GetBool("autoNumber") || GetBool("calculated");

		/// <summary>
		/// A copy whose Value can change without changing this item.
		/// </summary>
		public FieldListItem Copy() => (FieldListItem)MemberwiseClone();

		public override string ToString()
		{
			return $"{Label} [{Value}]";
		}

		private string GetString(string name)
		{
			var field = (DynamicJson)FieldDefinition;
			return field != null && field.IsDefined(name) ? field.Get(name) as string : null;
		}

		private bool GetBool(string name)
		{
			var field = (DynamicJson)FieldDefinition;
			return field != null && field.IsDefined(name) && true.Equals(field.Get(name));
		}

		private string[] GetReferences()
		{
			var field = (DynamicJson)FieldDefinition;
			return field != null && field.IsDefined("referenceTo") ? (field.Get<string[]>("referenceTo") ?? new string[0]) : new string[0];
		}

		private string GetReferenceTo()
		{
			return GetReferences().FirstOrDefault();
		}

		/// <summary>
		/// Orders by label, then by path.
		/// </summary>
		public class Comparer : IComparer<FieldListItem>
		{
			public int Compare(FieldListItem a, FieldListItem b)
			{
				if (ReferenceEquals(a, b))
					return 0;
				var result = StringComparer.Ordinal.Compare(a?.Label, b?.Label);
				return result != 0 ? result : StringComparer.Ordinal.Compare(a?.Value, b?.Value);
			}
		}
	}
}
