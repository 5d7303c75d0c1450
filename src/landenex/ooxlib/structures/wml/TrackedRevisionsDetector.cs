/*
 * Reports whether a WordprocessingML document contains any revision-tracking markup, meaning
 * insertions, deletions, moves, or property changes. The nested W class builds each qualified
 * element name once from the W namespace string. The static set gathers those names.
 * hasTrackedRevisions checks every element of the document against the set and needs no other
 * setup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NLog;

namespace landenex.ooxlib.structures.wml
{
	using NamespaceExtension = landenex.ooxlib.jaxb.NamespaceExtension;

	public class TrackedRevisionsDetector
	{
		private static readonly Logger log = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Keep the namespace field w declared first: static initializers run in textual order, and
		/// every name below reads it.
		/// </summary>
		public static class W
		{
			private static readonly string w = NamespaceExtension.getValue(jaxb.Namespace.W);

			public static readonly XName cellDel = XLinq.xnameOf(w, "cellDel");

			public static readonly XName cellIns = XLinq.xnameOf(w, "cellIns");

			public static readonly XName cellMerge = XLinq.xnameOf(w, "cellMerge");

			public static readonly XName customXmlDelRangeEnd = XLinq.xnameOf(w, "customXmlDelRangeEnd");

			public static readonly XName customXmlDelRangeStart = XLinq.xnameOf(w, "customXmlDelRangeStart");

			public static readonly XName customXmlInsRangeEnd = XLinq.xnameOf(w, "customXmlInsRangeEnd");

			public static readonly XName customXmlInsRangeStart = XLinq.xnameOf(w, "customXmlInsRangeStart");

			public static readonly XName del = XLinq.xnameOf(w, "del");

			public static readonly XName delInstrText = XLinq.xnameOf(w, "delInstrText");

			public static readonly XName delText = XLinq.xnameOf(w, "delText");

			public static readonly XName ins = XLinq.xnameOf(w, "ins");

			public static readonly XName moveFrom = XLinq.xnameOf(w, "moveFrom");

			public static readonly XName moveFromRangeEnd = XLinq.xnameOf(w, "moveFromRangeEnd");

			public static readonly XName moveFromRangeStart = XLinq.xnameOf(w, "moveFromRangeStart");

			public static readonly XName moveTo = XLinq.xnameOf(w, "moveTo");

			public static readonly XName moveToRangeEnd = XLinq.xnameOf(w, "moveToRangeEnd");

			public static readonly XName moveToRangeStart = XLinq.xnameOf(w, "moveToRangeStart");

			public static readonly XName numberingChange = XLinq.xnameOf(w, "numberingChange");

			public static readonly XName pPrChange = XLinq.xnameOf(w, "pPrChange");

			public static readonly XName rPrChange = XLinq.xnameOf(w, "rPrChange");

			public static readonly XName sectPrChange = XLinq.xnameOf(w, "sectPrChange");

			public static readonly XName tblGridChange = XLinq.xnameOf(w, "tblGridChange");

			public static readonly XName tblPrChange = XLinq.xnameOf(w, "tblPrChange");

			public static readonly XName tblPrExChange = XLinq.xnameOf(w, "tblPrExChange");

			public static readonly XName tcPrChange = XLinq.xnameOf(w, "tcPrChange");

			public static readonly XName trPrChange = XLinq.xnameOf(w, "trPrChange");
		}

		/// <summary>
		/// Holds all 26 names declared in W. The set is public, static and mutable, so adding or
		/// removing a name changes what hasTrackedRevisions reports. A match needs both the
		/// namespace and the local name, so an "ins" element in another namespace does not count.
		/// </summary>
		public static HashSet<XName> trackedRevisions = new HashSet<XName>() { W.cellDel, W.cellIns, W.cellMerge, W.customXmlDelRangeEnd, W.customXmlDelRangeStart, W.customXmlInsRangeEnd, W.customXmlInsRangeStart, W.del, W.delInstrText, W.delText, W.ins, W.moveFrom, W.moveFromRangeEnd, W.moveFromRangeStart, W.moveTo, W.moveToRangeEnd, W.moveToRangeStart, W.numberingChange, W.pPrChange, W.rPrChange, W.sectPrChange, W.tblGridChange, W.tblPrChange, W.tblPrExChange, W.tcPrChange, W.trPrChange };

		/// <summary>
		/// Descendants includes the root element but not the document node. Any stops at the first
		/// element whose name is in the set, and the result does not depend on the ordering. For
		/// example, a body holding only w:p and w:r elements gives false, while a single nested
		/// w:ins anywhere gives true. A null doc throws.
		/// </summary>
		public static bool hasTrackedRevisions(XDocument doc)
		{
			return doc.Descendants().InDocumentOrder().Any((XElement element) => { return trackedRevisions.Contains(element.Name); });
		}
	}
}
