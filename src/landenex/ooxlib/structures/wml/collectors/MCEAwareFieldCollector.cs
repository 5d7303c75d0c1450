/*
 * Collects fields from paragraphs as the base collector does. When a run holds
 * mc:AlternateContent, it also collects fields from each of that block's branches and links them
 * as alternatives. processSubRun detects the block and hands it to processAlternateContent. That
 * method runs collectFieldsThroughDecideName on each branch, which re-enters
 * collectFieldsFromParagraphs over the branch's paragraphs. The inherited stack and
 * proceededParagraphs are cleared only by the public collect, so nested branch collection shares
 * the state of the outer call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using landenex.ooxlib.opc.parts.xlinq;
using NLog;

namespace landenex.ooxlib.structures.wml.collectors
{
	public class MCEAwareFieldCollector : SimpleFieldCollector
	{
		private static readonly Logger log = NLog.LogManager.GetCurrentClassLogger();

		public MCEAwareFieldCollector(Field.Gatherer gatherer) : base(gatherer)
		{
		}

		/// <summary>
		/// The base-class entry point always runs with includeMCE set to false.
		/// </summary>
		public override List<Field> collect(OpenXmlPart part, IEnumerable<XElement> paragraphs, bool topLevelOnly)
		{
			return collect(part, paragraphs, topLevelOnly, false);
		}

		public List<Field> collect(OpenXmlPart part, IEnumerable<XElement> paragraphs, bool topLevelOnly, bool includeMCE)
		{
			// The shared state is cleared before the null check, so a previous call's leftovers
			// are discarded even when an empty list is returned.
			stack.Clear();
			proceededParagraphs.Clear();
			if (gatherer == null || paragraphs == null)
			{
				return new List<Field>();
			}
			return collectFieldsFromParagraphs(part, paragraphs, topLevelOnly, true, includeMCE);
		}

		protected List<Field> collectFieldsThroughDecideName(OpenXmlPart part, XElement mce)
		{
			// Covers every descendant paragraph of the branch, including nested ones, with
			// topLevelOnly false and includeMCE true.
			return collectFieldsFromParagraphs(part, mce.Descendants(W_P).InDocumentOrder(), false, false, true);
		}

		protected override List<Field> processSubRun(OpenXmlPart part, XElement paragraph, XElement run, XElement subRun)
		{
			// The sub-run may itself be the AlternateContent element or may contain it as a direct
			// child.
			XElement altContent = MC_ALTERNATECONTENT.Equals(subRun.Name) ? subRun : subRun.Element(MC_ALTERNATECONTENT);
			var resultOfMCE = altContent == null ? EMPTY : processAlternateContent(part, paragraph, run, altContent);
			// If the branches yield no fields, the sub-run gets ordinary base processing instead.
			return (resultOfMCE != null && resultOfMCE.Count > 0) ? resultOfMCE : base.processSubRun(part, paragraph, run, subRun);
		}

		// w:run > mc:AlternateContents > mc:Choice |+ mc:Fallback
		// process resultOfMCE list elements as alternative[enum]
		protected override List<Field> processAlternateContent(OpenXmlPart part, XElement paragraph, XElement run, XElement alternateContent)
		{
			List<Field> resultOfMCE = new List<Field>();

			// The first branch that yields any fields becomes the primary list, and later branches
			// are paired with it by position. For example, if Choice gives two fields and Fallback
			// gives two, field 0 gets Fallback's field 0 as its alternative, and likewise for
			// field 1. If Fallback gives only one, a warning with the branch's paragraphs is
			// logged and Fallback's fields are dropped.
			alternateContent.Elements().InDocumentOrder().ToList().ForEach((XElement mce) => {
				if (resultOfMCE.Count == 0)
				{
					resultOfMCE.AddRange(collectFieldsThroughDecideName(part, mce));
				}
				else
				{
					List<Field> resultOfMCENthElement = collectFieldsThroughDecideName(part, mce);
					if (resultOfMCE.Count == resultOfMCENthElement.Count)
					{
						for (int i = 0, j = resultOfMCE.Count; i < j; i++)
						{
							resultOfMCE[i].alternative(resultOfMCENthElement[i]);
						}
					}
					else
					{
						log.Warn("MCE size not match, resultOfMCE = " + (resultOfMCE.Count) + ", resultOfMCENthElement = " + (resultOfMCENthElement.Count));
						mce.Descendants(W_P).InDocumentOrder().ToList().ForEach((p) => { log.Warn(p.ToString()); });
					}
				}
			});

			return resultOfMCE;
		}
	}
}
