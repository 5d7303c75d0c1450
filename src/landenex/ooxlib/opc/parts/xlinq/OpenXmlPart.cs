using System.Xml;
using System.IO;
using System.Xml.Linq;
using System.IO.Packaging;
using landenex.ooxlib.opc.packages;

namespace landenex.ooxlib.opc.parts.xlinq
{
	/// <summary>
	/// It represent Open XML Document's packagepart. 
	/// </summary>
	public class BasePart<T>
		where T : BasePart<T>, new()
	{
		/// <summary>
		/// The package assosicated with this part.
		/// </summary>
		/// <value>The package.</value>
		public Wordprocessing Package{ get; set; }

		/// <summary>
		/// Underlying packagepart.
		/// </summary>
		/// <value>The package part.</value>
		public PackagePart PackagePart{ get; private set; }

		/// <summary>
		/// Do not call this constructor explictly.
		/// </summary>
		public BasePart()
		{
		}

		/// <summary>
		/// Do not call this constructor explictly. It is an entity for underlying package part. 
		/// </summary>
		/// <param name="part">Package part</param>
		public BasePart( PackagePart part )
		{
			this.PackagePart = part;
		}

		/// <summary>
		/// Do not call this constructor explictly.
		/// </summary>
		/// <param name="package">Owning package</param>
		/// <param name="part">Package part</param>
		public BasePart( Wordprocessing package, PackagePart part )
		{
			this.Package = package;
			this.PackagePart = part;
		}

		/// <summary>
		/// Xml document will be retrived from underlying package part.
		/// </summary>
		/// <value>The XML document.</value>
		private XDocument xdocument;
		public XDocument XDocument{
			get {
				// Loaded once on first access and cached. Later changes to the part's stream are
				// not seen, and edits to the returned document persist across calls.
				if ( xdocument != null )
					return xdocument;
				// Read-only stream, disposed after loading. PackagePart must be set, which the
				// parameterless constructor does not do.
				using ( Stream stream = PackagePart.GetStream( FileMode.Open, FileAccess.Read ) )
				{
					using ( XmlReader xr = XmlReader.Create( stream ) )
					{
						this.xdocument = XDocument.Load( xr );
					}
				}
				return xdocument;
			}
		}

		public static explicit operator PackagePart(BasePart<T> part)
		{
			// Gives the underlying PackagePart, which is null for a part built with the
			// parameterless constructor.
			return part.PackagePart;
		}
	}

	/// <summary>
	/// Closes the self-referencing generic so parts can be created without a type argument.
	/// </summary>
	public class OpenXmlPart : BasePart<OpenXmlPart>
	{
		public OpenXmlPart()
			: base ()
		{
		}

		public OpenXmlPart( PackagePart part ) : base ( part )
		{
		}

		public OpenXmlPart( Wordprocessing package, PackagePart part )
			: base ( package, part )
		{
		}
	}
}
