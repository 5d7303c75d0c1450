/*
 * Reads the string held by an attribute on a Catalog member (its relationship type, content type
 * or part name) through EnumAttributeHelper.GetAttribute and that attribute's Value.
 */
using landenex.ooxlib.compat;

namespace landenex.ooxlib.opc.parts
{
	public static class CatalogExtension
	{
		public static string getRelationshipType( this Catalog value )
		{
			return EnumAttributeHelper.GetAttribute<Catalog, Catalogs.RelationshipTypeAttribute>(value).Value;
		}

		public static string getContentType( this Catalog value )
		{
			return EnumAttributeHelper.GetAttribute<Catalog,Catalogs.ContentTypeAttribute>(value).Value;
		}
		public static string getPartName( this Catalog value )
		{
			return EnumAttributeHelper.GetAttribute<Catalog,Catalogs.NameAttribute>(value).Value;
		}
	}
}
