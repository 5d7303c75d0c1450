using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using landenex.ooxlib;
using landenex.ooxlib.jaxb;
using landenex.ooxlib.opc.packages;
using landenex.ooxlib.opc.parts.xlinq;
using landenex.ooxlib.structures.wml;
using landenex.validator.util;

namespace landenex.validator.wrapper {

  /// <summary>
  /// 検査対象の Word 文書。WDocMaker が作る。
  /// </summary>
  public sealed class WDoc {

    private static readonly string W = NamespaceExtension.getValue(Namespace.W);
    private static readonly XName W_BODY = XLinq.xnameOf(W, "body");
    private static readonly XName W_BR = XLinq.xnameOf(W, "br");
    private static readonly XName W_TYPE = XLinq.xnameOf(W, "type");

    private readonly Wordprocessing wp;
    private List<SMField> smFields;

    internal WDoc(Wordprocessing wp)
    {
      this.wp = wp;
    }

    /// <summary>
    /// The pages are counted from the body: no body gives 0, otherwise one page plus one for each
    /// hard page break.
    /// </summary>
    public int getPageCount()
    {
      XElement body = wp.MainDocumentPart.XDocument.Root?.Element(W_BODY);
      if (body == null) {
        return 0;
      }
      return 1 + body.Descendants(W_BR).Count(br => (string)br.Attribute(W_TYPE) == "page");
    }

    /// <summary>
    /// The SVF fields of the body, headers, footers, endnotes and footnotes, in document order,
    /// nested ones included. Fields in one table row share one ListDef.
    /// </summary>
    public List<SMField> getSMFields()
    {
      if (smFields != null) {
        return smFields;
      }
      var listDefs = new Dictionary<XElement, ListDef>();
      smFields = new List<SMField>();
      foreach (OpenXmlPart part in wp.getContentParts()) {
        foreach (Field field in Field.gather(part, new SMGatherer(), false)) {
          XElement tr = WDomUtil.findInAncestors(field.paragraph(), WDomUtil.W_TR);
          ListDef listDef = null;
          if (tr != null && !listDefs.TryGetValue(tr, out listDef)) {
            listDef = new ListDef(tr);
            listDefs.Add(tr, listDef);
          }
          smFields.Add(new SMField(field, listDef));
        }
      }
      return smFields;
    }

    /// <summary>
    /// Takes MERGEFIELDs whose first argument starts with "SVF:" and names them by that argument;
    /// other fields get no name and are left out.
    /// </summary>
    private sealed class SMGatherer : Field.Gatherer {
      public string decideName(Field field)
      {
        string[] args = field.arguments();
        if (!"MERGEFIELD".Equals(field.type(), StringComparison.OrdinalIgnoreCase) || args.Length == 0) {
          return null;
        }
        return args[0].StartsWith(Def.SVF_MARKER + ":", StringComparison.Ordinal) ? args[0] : null;
      }
    }
  }

}
