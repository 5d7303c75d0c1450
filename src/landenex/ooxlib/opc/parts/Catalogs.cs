using System;

namespace landenex.ooxlib.opc.parts
{
	/// <summary>
	/// Holds the attribute types placed on Catalog members. CatalogExtension reads their Value to
	/// map a member to its relationship type, content type and part name.
	/// </summary>
	public class Catalogs
	{
		/// <summary>
		/// Attribute to represent actual value of each part's relationship type.
		/// </summary>
		public class RelationshipTypeAttribute: Attribute, compat.EnumAttribute<string>
		{
			/// <summary>
			/// Actual value.
			/// </summary>
			/// <value>The value.</value>
			public string Value{ get; private set; }

			/// <summary>
			/// Constructor with the value for the relationship type.
			/// </summary>
			/// <param name="value">Actual value.</param>
			public RelationshipTypeAttribute( string value )
			{
				// Value can be set only here, so it is fixed once the attribute is declared.
				this.Value = value;
			}
		}

		/// <summary>
		/// Attribute to represent actual value of each part's content type.
		/// </summary>
		public class ContentTypeAttribute: Attribute, compat.EnumAttribute<string>
		{
			/// <summary>
			/// Actual value.
			/// </summary>
			/// <value>The value.</value>
			public string Value{ get; private set; }

			/// <summary>
			/// Constructor with the value for the content type.
			/// </summary>
			/// <param name="value">Actual value.</param>
			public ContentTypeAttribute( string value )
			{
				this.Value = value;
			}
		}
			
		/// <summary>
		/// Attribute to represent actual value of each part's name.
		/// </summary>
		public class NameAttribute: Attribute, compat.EnumAttribute<string>
		{
			/// <summary>
			/// Actual value.
			/// </summary>
			/// <value>The value.</value>
			public string Value{ get; private set; }

			/// <summary>
			/// Constructor with the value for the part name.
			/// </summary>
			/// <param name="value">Actual value.</param>
			public NameAttribute( string value )
			{
				this.Value = value;
			}
		}
	}
}
