/*
 * Gathers a complex field whose parts are spread over several runs. fldChar records each marker
 * run, switches from instruction text to result text at "separate", and tokenizes the instruction
 * at "end". subRun appends text to whichever side is current and makes the first targetable
 * sub-run the target. Calls must arrive in document order for the text to split correctly.
 */
using System.Linq;
using System.Xml.Linq;
using landenex.ooxlib.compat;
using landenex.ooxlib.opc.parts.xlinq;
using NLog;

namespace landenex.ooxlib.structures.wml.fields
{
	public class ComplexField : Field
	{
		private static readonly Logger log = LogManager.GetCurrentClassLogger();

		private static AlwaysTrue<XElement> alwaysTrue = new AlwaysTrue<XElement>();

		private XElement _endMarker;

		private LinkedHashSet<XElement> _runs = new LinkedHashSet<XElement>();

		private bool _beforeSeparate = true;

		public ComplexField(OpenXmlPart part, XElement beginParagraph, int insertPosition = 0, Field parent = null) : base(part, beginParagraph, insertPosition, parent)
		{
		}

		public bool beforeSeparate()
		{
			return this._beforeSeparate;
		}

		/// <summary>
		/// The run is recorded for every marker type. Types other than "end" and "separate" change
		/// nothing else.
		/// </summary>
		public void fldChar(XElement _run, XElement subRun, string fldCharType)
		{
			this.run(_run);
			if ("end".Equals(fldCharType))
			{
				this._endMarker = subRun;
				// Tokenizing happens here, so every instruction run must have arrived before the
				// end marker.
				this.tokenize(this.instr());
				return;
			}
			if ("separate".Equals(fldCharType))
			{
				this._beforeSeparate = false;
				return;
			}
		}

		public void run(XElement _run, XElement _subRun)
		{
			this.run(_run);
			// _parentRun changes only when this sub-run has just become the target.
			if (this.subRun(_subRun, Field.valueOf(_subRun)))
			{
				this._parentRun = _run;
			}
		}

		public bool subRun(XElement _subRun, string value)
		{
			bool becameTarget = false;
			// A null value adds no text and cannot become the target.
			if (value == null)
			{
				return becameTarget;
			}
			if (this._target == null && Field.targetable(_subRun))
			{
				becameTarget = true;
				this._target = _subRun;
			}
			// For example, "PAGE" seen before "separate" goes into fieldString, and "42" seen
			// after it goes into textString.
			if (this.beforeSeparate())
			{
				this.fieldString.Append(value);
			}
			else
			{
				this.textString.Append(value);
			}
			return becameTarget;
		}

		private void run(XElement _run)
		{
			this._runs.Add(_run);
		}

		private interface Func2<T1, T2, TResult>
		{
			TResult apply(T1 input1, T2 input2);
		}
	}
}
