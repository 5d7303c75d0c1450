using System.Linq;
using System.Text;
using System.Xml.Linq;
using landenex.ooxlib.opc.parts.xlinq;
using NLog;

namespace landenex.ooxlib.structures.wml.fields
{
	using NamespaceExtension = landenex.ooxlib.jaxb.NamespaceExtension;

	/// <summary>
	/// Wraps a simple field element. The constructor reads the instruction from the element's instr
	/// attribute, gathers result text from its runs' children, picks the first targetable one as
	/// target, and tokenizes. When none qualifies, a fresh copy of a template run supplies the
	/// parent run and the target, detached from the document. The static constructor builds the
	/// attribute name and the template.
	/// </summary>
	public class SimplexField : Field
	{
		private static readonly Logger log;
		protected static XName INSTR;
		private static XElement DEFAULT_R;
		private XElement _fldSimple;
		/// <summary>
		/// Builds a deep copy, so the shared template is never attached to a tree or changed
		/// through a field.
		/// </summary>
		private static XElement CloneElement(XElement element)
		{
			return new XElement(element.Name, new object[] { element.Attributes(), element.Nodes().Select((XNode n) => {
				var e = n as XElement;
				return e != null ? CloneElement(e) : n;
			}) });
		}

		public SimplexField(OpenXmlPart part, XElement paragraph, XElement _fldSimple, int insertPosition = 0, Field parent = null) : base(part, paragraph, insertPosition, parent)
		{
			this._fldSimple = _fldSimple;
			// A field element without the instr attribute throws a NullReferenceException here.
			this.fieldString.Append(this._fldSimple.Attribute(INSTR).Value);
			// Only grandchildren, the children of each run, are scanned. Text is appended from
			// every one of them, not just from the target.
			this._fldSimple.Elements().SelectMany((run) => { return run.Elements(); }).InDocumentOrder().ToList().ForEach((XElement subRun) => {
			if (Field.targetable(subRun) && this._target == null)
			{
				this._target = subRun;
				this._parentRun = subRun.Parent;
			}
			string text = Field.valueOf(subRun);
			if (text != null)
			{
				this.textString.Append(text);
			}
			return;
			});
			if (this._target == null)
			{
				this._parentRun = CloneElement(SimplexField.DEFAULT_R);
				// Uses the clone's element named FieldDefinition.W_T, which starts empty.
				this._target = this._parentRun.Element(FieldDefinition.W_T);
			}
			this.tokenize(this.instr());
		}

		/// <summary>
		/// A simple field is a single element, so it is never reported as split.
		/// </summary>
		public override bool splitted()
		{
			return false;
		}

		/// <summary>
		/// Runs once before first use. The template is a run with noProof and empty rFonts
		/// properties and an empty text element.
		/// </summary>
		static SimplexField()
		{
			log = NLog.LogManager.GetCurrentClassLogger();

			INSTR = XLinq.xnameOf(NamespaceExtension.getValue(jaxb.Namespace.W), "instr");

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("<w:r xmlns:w=\"" + FieldDefinition.W + "\">");
			stringBuilder.Append(" <w:rPr>");
			stringBuilder.Append("  <w:noProof/>");
			stringBuilder.Append("  <w:rFonts/>");
			stringBuilder.Append(" </w:rPr>");
			stringBuilder.Append(" <w:t/>");
			stringBuilder.Append("</w:r>");
			DEFAULT_R = XDocument.Parse(stringBuilder.ToString()).Root;
		}
	}
}
