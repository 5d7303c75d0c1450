using System.Xml.Linq;

namespace landenex.validator.wrapper {

  /// <summary>
  /// 一覧（リスト）の定義。表の1行 <c>w:tr</c> が1レコードの雛形になる。
  /// WDoc makes one instance per row, so the fields of one row share it and can be compared by
  /// reference.
  /// </summary>
  public sealed class ListDef {

    private readonly XElement tr;

    internal ListDef(XElement tr)
    {
      this.tr = tr;
    }

    public XElement getTr()
    {
      return tr;
    }
  }

}
