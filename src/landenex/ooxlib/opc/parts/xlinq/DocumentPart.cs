/*
 * Resolves the parts related to a word-processing document part. getPart and getParts look up the
 * part's relationships of a catalog's relationship type, resolve each target URI against the
 * relationship's source URI, and wrap targets that exist as OpenXmlPart. traverseChildren runs
 * every entry of partsList, and each entry fills the matching property: single parts through
 * getPart, headers and footers through getParts. The properties stay unset until traverseChildren
 * is called.
 */
using System;
using System.Linq;
using System.IO.Packaging;
using System.Collections.Generic;

namespace landenex.ooxlib.opc.parts.xlinq
{
	/// <summary>
	/// It represent document part. The document part is required to be wrapped for fetch.
	/// </summary>
	public class DocumentPart : OpenXmlPart
	{
		/// <summary>
		/// Returns null unless exactly one relationship of the type exists and its resolved target
		/// is a part of the package, so two or more relationships also give null.
		/// </summary>
		public static OpenXmlPart getPart( DocumentPart documentPart, Catalog c )
		{
			PackagePart pp = ( PackagePart )documentPart;
			PackageRelationshipCollection prc = pp.GetRelationshipsByType( c.getRelationshipType() );
			if ( prc != null && prc.Count() == 1 )
			{
				// The source URI is passed as a relative URI so that ResolvePartUri resolves the
				// target relative to the source part's location.
				Uri targetUri = PackUriHelper.ResolvePartUri( new Uri( prc.First().SourceUri.ToString(),UriKind.Relative ), prc.First().TargetUri );
				if ( pp.Package.PartExists( targetUri ) )
				{
					return new OpenXmlPart( documentPart.Package, pp.Package.GetPart( targetUri  )  );
				}
			}
			return null;
		}


		/// <summary>
		/// Unlike getPart, this accepts any number of relationships and skips targets that are not
		/// parts of the package, returning an empty list when none resolve.
		/// </summary>
		public static List<OpenXmlPart> getParts( DocumentPart documentPart, Catalog c )
		{
			PackagePart pp = ( PackagePart )documentPart;
			List<OpenXmlPart> result = new List<OpenXmlPart>();
			PackageRelationshipCollection prc = pp.GetRelationshipsByType( c.getRelationshipType() );
			if ( prc != null )
			{
				foreach ( PackageRelationship pr in prc )
				{
					Uri targetUri = PackUriHelper.ResolvePartUri( new Uri( pr.SourceUri.ToString(),UriKind.Relative ), pr.TargetUri );
					if ( pp.Package.PartExists( targetUri ) )
					{
						result.Add( new OpenXmlPart( documentPart.Package, pp.Package.GetPart( targetUri  )  ) ) ;
					}
				}
			}
			return result;
		}
		public List<OpenXmlPart> HeaderParts{ get; private set; }
		public List<OpenXmlPart> FooterParts{ get; private set; }
		public OpenXmlPart EndnotesPart{ get; private set; }
		public OpenXmlPart FootnotesPart{ get; private set; }
		public OpenXmlPart WordprocessingCommentsPart{ get; private set; }
		public OpenXmlPart DocumentSettingsPart{ get; private set; }
		public OpenXmlPart GlossaryDocumentPart{ get; private set; }
		public OpenXmlPart WebSettingsPart{ get; private set; }
		public OpenXmlPart StyleDefinitionsPart{ get; private set; }
		public OpenXmlPart NumberingDefinitionsPart{ get; private set; }

		/// <summary>
		/// Maps each catalog to an action that stores the looked-up part in its property: headers
		/// and footers get lists, and the other catalogs get a single part or null.
		/// </summary>
		private Dictionary<Catalog,Action<DocumentPart,Catalog>> partsList = new Dictionary<Catalog,Action<DocumentPart,Catalog>>(){ 
				{ Catalog.DOCUMENT_STYLES,(DocumentPart part, Catalog c) => {part.StyleDefinitionsPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_SETTINGS,(DocumentPart part, Catalog c) => {part.DocumentSettingsPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_ENDNOTES,(DocumentPart part, Catalog c) => {part.EndnotesPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_FOOTER,(DocumentPart part, Catalog c) => {part.FooterParts = getParts(part,c);}},
				{ Catalog.DOCUMENT_FOOTNOTES,(DocumentPart part, Catalog c) => {part.FootnotesPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_GLOSSARYDOCUMENT,(DocumentPart part, Catalog c) => {part.GlossaryDocumentPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_HEADER,(DocumentPart part, Catalog c) => {part.HeaderParts = getParts(part,c);}},
				{ Catalog.DOCUMENT_NUMBERING,(DocumentPart part, Catalog c) => {part.NumberingDefinitionsPart= getPart(part,c);}},
				{ Catalog.DOCUMENT_WEB_SETTINGS,(DocumentPart part, Catalog c) => {part.WebSettingsPart = getPart(part,c);}},
				{ Catalog.DOCUMENT_COMMENTS,(DocumentPart part, Catalog c) => {part.WordprocessingCommentsPart = getPart(part,c);}},
		};
		public void traverseChildren()
		{
			partsList.ToList().ForEach( kvp => kvp.Value.Invoke(this,kvp.Key) );
		}
		public DocumentPart()
		{
		}

		public DocumentPart( PackagePart part ): base( part )
		{
		}

		public DocumentPart( packages.Wordprocessing package, PackagePart part ): base( package, part )
		{
		}
	}
}
