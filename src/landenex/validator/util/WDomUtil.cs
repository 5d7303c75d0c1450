using System.Xml.Linq;
using landenex.ooxlib;
using landenex.ooxlib.jaxb;
using landenex.ooxlib.compat;

namespace landenex.validator.util
{
  public class WDomUtil {

    private WDomUtil()
    {
    }

    /// <summary>
    /// Element names are built in the main WordprocessingML namespace, so elements in any other namespace never
    /// match.
    /// </summary>
    private static readonly string W = NamespaceExtension.getValue(Namespace.W);
    private static readonly string MC = NamespaceExtension.getValue(Namespace.MC);

    public static readonly XName W_P = XLinq.xnameOf(W, "p");
    public static readonly XName W_TC = XLinq.xnameOf(W, "tc");
    public static readonly XName W_TR = XLinq.xnameOf(W, "tr");
    public static readonly XName W_TBL = XLinq.xnameOf(W, "tbl");
    public static readonly XName W_TCPR = XLinq.xnameOf(W, "tcPr");
    public static readonly XName W_TCW = XLinq.xnameOf(W, "tcW");
    public static readonly XName W_GRIDSPAN = XLinq.xnameOf(W, "gridSpan");
    public static readonly XName W_VMERGE = XLinq.xnameOf(W, "vMerge");
    public static readonly XName W_VAL = XLinq.xnameOf(W, "val");
    public static readonly XName MC_ALTERNATECONTENT = XLinq.xnameOf(MC, "AlternateContent");

    /** 同一要素であるかを判定する */
    public static bool isSame(XElement first, XElement second)
    {
      // Reference comparison: two elements with the same content in different places are not the
      // same.
      return first == second; // XElement には equals() は定義されていないので参照を比較します
    }

    /** 祖先から指定された名前の要素を検出する.存在しなければ null を返却する */
    public static XElement findInAncestors(XElement element, XName xName)
    {
      XElement cur = element;
      if (cur == null) {
        return null;
      }
      // The starting element is never checked itself; the search begins at its parent.
      do {
        cur = cur.Parent;
        if (cur == null) {
          return null;
        }
      } while (!cur.Name.Equals(xName));
      return cur;
    }

    // レコードの <w:tc> 要素に <w:vMerge> が含まれているか.
    public static bool isVerticalMerginExistInTr(XElement tr)
    {
      var tcEntries = tr.Elements(W_TC).InDocumentOrder();
      foreach (XElement tc in tcEntries) {
        // True for both restart (1) and continuation (2) cells.
        if (getVMergeParamInTc(tc) >= 1) {
          return true;
        }
      }
      return false;
    }

    // <w:tc> 配下に <w:vMerge> が含まれているか.
    public static int getVMergeParamInTc(XElement tc)
    {
      // A cell without a tcPr child has no vMerge.
      XElement vMerge = tc.Element(W_TCPR)?.Element(W_VMERGE);
      if (vMerge == null) {
        return 0; // 対象タグではない
      }
      XAttribute valAttr = vMerge.Attribute(W_VAL);
      // A vMerge without val means it continues the merge above, so 2.
      if (valAttr == null) {
        return 2;
      }
      if (!valAttr.Value.Equals("restart")) {
        return 2;
      }
      // Return codes: 0 means no merge, 1 starts a vertical merge and 2 continues one.
      return 1; // 合成開始を意味する vMerge.
    }

    // <w:gridSpan> の値を取得する
    public static int getGridSpanInTc(XElement tc)
    {
      // gridSpan is looked up under tcPr; no gridSpan means a span of 1.
      XElement gridSpan = tc.Element(W_TCPR)?.Element(W_GRIDSPAN);
      return gridSpan != null
        ? NumberParsingUtil.parseInt(gridSpan.Attribute(W_VAL).Value) : 1;
    }
  }

}
