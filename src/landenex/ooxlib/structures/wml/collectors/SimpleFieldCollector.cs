using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using landenex.ooxlib.jaxb;
using landenex.ooxlib.opc.parts.xlinq;
using landenex.ooxlib.structures.wml.fields;
using NLog;

namespace landenex.ooxlib.structures.wml.collectors
{
	/// <summary>
	///  SimpleFieldCollector collects fields defined by paragraph.
	/// </summary>
	public class SimpleFieldCollector: Field.Collector
	{
		private static Logger log = LogManager.GetCurrentClassLogger();
		protected static readonly string W = NamespaceExtension.getValue( Namespace.W );
		protected static readonly XName W_FLDCHAR = XLinq.xnameOf( W, "fldChar" );
		protected static readonly XName W_FLDCHARTYPE = XLinq.xnameOf( W, "fldCharType" );
		protected static readonly XName W_INSTRTEXT = XLinq.xnameOf( W, "instrText" );
		protected static readonly XName W_FLDSIMPLE = XLinq.xnameOf (W, "fldSimple");
		protected static readonly XName W_R = XLinq.xnameOf( W, "r" );
		protected static readonly XName W_P = XLinq.xnameOf (W, "p");

		protected static readonly string MC = NamespaceExtension.getValue( Namespace.MC );
		protected static readonly XName MC_ALTERNATECONTENT = XLinq.xnameOf (MC, "AlternateContent");
		protected static readonly XName MC_CHOICE = XLinq.xnameOf (MC, "Choice");
		protected static readonly XName MC_FALLBACK = XLinq.xnameOf (MC, "Fallback");

		/// <summary>
		/// An instance of <c>Field.Gatherer</c> which decides whether a ceratin field would be collected.
		/// </summary>
		protected Field.Gatherer gatherer;

		/// <summary>
		/// It is used to keep nested fields.
		/// </summary>
		protected Stack<Field> stack = new Stack<Field>();

		/// <summary>
		/// It is used to prevent duplicated collection of a field that belongs to multiple paragraphs.
		/// </summary>
		protected HashSet<XElement> proceededParagraphs = new HashSet<XElement>();

		/// <summary>
		/// Shared instance returned by several methods. Callers only copy from it, so adding to it
		/// would leak into every later result.
		/// </summary>
		protected static List<Field> EMPTY = new List<Field>();

		public SimpleFieldCollector( Field.Gatherer gatherer )
		{
			this.gatherer = gatherer;
		}

		/// <summary>
		/// Collects all fields that is in relevant paragraphs. If a field consists of multiple complex and complicated simple fields,
		/// all the belonging complex and complicated simple fields will be collected and represented as one instance. (hierarchically)
		/// </summary>
		/// <param name="part">An instance of <c>OpenXmLpart</c>.</param>
		/// <param name="paragraphs">Relevant paragraphs which are series of multiple 'p' elements.</param>
		/// <returns>Collection of <c>Field</c> instances.</returns>
		public virtual List<Field> collect( OpenXmlPart part, IEnumerable<XElement> paragraphs, bool topLevelOnly )
		{
			// Only collect resets the open-field stack and the visited set.
			// collectFieldsFromParagraphs called on its own keeps both from earlier calls.
			this.stack.Clear();
			this.proceededParagraphs.Clear();
			// A null gatherer or null paragraphs gives an empty list rather than an exception.
			if ( this.gatherer == null || paragraphs == null )
			{
				return new List<Field>();
			}
			return this.collectFieldsFromParagraphs( part, paragraphs, topLevelOnly );
		}

		protected List<Field> collectFieldsFromParagraphs( OpenXmlPart part, IEnumerable<XElement> paragraphs, bool topLevelOnly, bool decideName = true, bool includeMCE = true )
		{

			List<Field> result = new List<Field>();
			// With includeMCE false, any paragraph under mc:AlternateContent is skipped, in both
			// its Choice and its Fallback branch.
			paragraphs.Where( paragraph => includeMCE || paragraph.Ancestors( MC_ALTERNATECONTENT ).FirstOrDefault() == null ).
				ToList().ForEach( paragraph =>{
					// A paragraph already seen is skipped entirely, so passing it twice yields its
					// fields once.
					if ( !this.proceededParagraphs.Contains( paragraph ) )
					{
						this.proceededParagraphs.Add( paragraph );
  				// A complex field still open from an earlier paragraph spans into this one, so
  				// this paragraph and a single space are recorded in it.
  				if ( this.stack.Count > 0 )
  				{
  					( this.stack.Peek() as ComplexField ).paragraphs().Add( paragraph );
  					( this.stack.Peek() as ComplexField ).subRun( null, @" " );
  				}
  				// Only direct children are visited, so runs wrapped in other elements are not
  				// examined here.
  				foreach ( XElement runOrFldSimple in paragraph.Elements().InDocumentOrder().Where( element => element.Name.Equals( W_R ) || element.Name.Equals( W_FLDSIMPLE ) ) )
  				{
  					// A run may yield zero or several finished fields. A fldSimple always yields
  					// exactly one.
  					List<Field> generated = W_R.Equals( runOrFldSimple.Name ) ? this.processRun( part, paragraph, runOrFldSimple ) : this.processFldSimple( part, paragraph, runOrFldSimple );
  					generated.ForEach( generatedField => {
  						string name = null;
								if ( decideName )
								{
									name = this.gatherer.decideName( generatedField );
									if ( name != null )
									{
										generatedField.decideName( name );
									}
								}
								// When naming, fields the gatherer leaves unnamed (null) are left
								// out of the result. Without naming, all are kept.
								if ( !decideName || ( decideName && name != null ) )
								{
									// The stack is checked after the field's end was popped, so a
									// field is top-level when no other field remains open around
									// it.
									if ( !topLevelOnly || topLevelOnly && this.stack.Count == 0 )
									{
										result.Add( generatedField );
									}
								}
 						// A nested field is attached to its enclosing field even when the gatherer
 						// gave it no name.
 						if ( this.stack.Count > 0 & decideName )
								{
									this.stack.Peek().nestedFields().Add( generatedField );
								}
  					} );
  				}
  			}
			} );
			return result;
		}

		/// <summary>
		/// Actually process 'r' element.
		/// </summary>
		/// <param name="paragraph">Containing paragraph</param>
		/// <param name="run">'r' element</param>
		/// <returns>A series of <c>Field</c> instances.</returns>
		protected List<Field> processRun( OpenXmlPart part, XElement paragraph, XElement run )
		{
			List<Field> generated = new List<Field>();
			run.Elements().InDocumentOrder().ToList().ForEach( subRun => {
				if ( subRun.Name.Equals( W_FLDCHAR ) )
				{ // the element named 'w:fldChar'
					// fldCharType is required. A fldChar without it throws NullReferenceException.
					string fldCharType = subRun.Attribute( W_FLDCHARTYPE ).Value;
					if ( "begin".Equals (fldCharType) )
						{
					// Token count of the enclosing field's instruction at this point, or -1 for a
					// top-level field.
					int tokenSize = this.stack.Count == 0 ? -1 : FieldTokenizeResult.of (( this.stack.Peek() as ComplexField ).instr ()).tokens ().Count;
						Field parent = this.stack.Count == 0 ? null : this.stack.Peek ();
						this.stack.Push( new ComplexField( part, paragraph, tokenSize, parent ) );
					( this.stack.Peek() as ComplexField ).fldChar( run, subRun, fldCharType );
	  				} else if ( "end".Equals( fldCharType ) )
					{
						( this.stack.Peek() as ComplexField ).fldChar( run, subRun, fldCharType );
					// A field is reported only at its end, so nested fields come before their
					// outer field in the output.
					generated.Add( this.stack.Pop() );
					} else
					{
						( this.stack.Peek () as ComplexField ).fldChar( run, subRun, fldCharType );
					}
				} else
				{ // other elements lie between fldChar's begin and fldChar's end.
					// While a field is open, every other child goes into that field.
					// mc:AlternateContent is handled only outside fields.
					if ( this.stack.Count > 0 )
					{ // it actually is an intermediate run to construct complex field.
						List<Field> list = this.processSubRun( part, paragraph, run, subRun );
						generated.AddRange( list );
					} else if ( subRun.Name.Equals( MC_ALTERNATECONTENT ) )
					{ // run resident mc:AlternateContent element such as long text box.
						List<Field> list = this.processAlternateContent( part, paragraph, run, subRun );
						generated.AddRange( list );
					}
				}
			} );
			return generated;
		}

		/// <summary>
		/// Process runs which constitute one complicated field.
		/// </summary>
		/// <param name="part">Instance of <c>OpenXmlPart</c></param>
		/// <param name="paragraph">Containing paragraph.</param>
		/// <param name="run">Containing 'r' element.</param>
		/// <param name="subRun">'r' element that consititutes a complicated field.</param>
		/// <returns>List of <c>Field</c> instance.</returns>
		protected virtual List<Field> processSubRun( OpenXmlPart part, XElement paragraph, XElement run, XElement subRun )
		{
			( this.stack.Peek() as ComplexField ).run( run, subRun );
			// Returns the shared empty list. Overrides may return fields found inside the sub-run.
			return EMPTY;
		}

		/// <summary>
		/// process 'fldSimple element.
		/// </summary>
		/// <param name="paragraph">Containing paragraph.</param>
		/// <param name="fldSimple">'fldSimple' element.</param>
		/// <returns>list of Field instance.  </returns>
		protected List<Field> processFldSimple( OpenXmlPart part, XElement paragraph, XElement fldSimple )
		{
			// A fldSimple gets the same parent and token count as a nested complex field would. It
			// is never pushed, since it has no begin or end.
			int tokenSize = -1;
			if ( this.stack.Count > 0 )
			{
				tokenSize = FieldTokenizeResult.of (( this.stack.Peek() as ComplexField ).instr ()).tokens ().Count;
			}
			Field parent = this.stack.Count == 0 ? null : this.stack.Peek ();
			return new List<Field>() { new SimplexField( part, paragraph, fldSimple, tokenSize, parent ) };
		}

		protected virtual List<Field> processAlternateContent( OpenXmlPart part, XElement paragraph, XElement run, XElement alternateContent )
		{
			// The base class ignores alternate content.
			return EMPTY;
		}
	}
}
