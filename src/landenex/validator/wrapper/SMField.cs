using landenex.ooxlib.structures.wml;
using landenex.ooxlib.structures.wml.fieldcode;

namespace landenex.validator.wrapper {

  /// <summary>
  /// Word 文書中の SVF フィールド（MERGEFIELD "SVF:&lt;TYPE&gt;:&lt;Name&gt; attr='v' …"）。
  /// </summary>
  public sealed class SMField {

    private readonly Field field;
    private readonly ListDef listDef;

    internal SMField(Field field, ListDef listDef)
    {
      this.field = field;
      this.listDef = listDef;
    }

    /// <summary>
    /// True when the field sits inside another field or holds another field.
    /// </summary>
    public bool isBadNested()
    {
      return field.parent() != null || field.nested();
    }

    /// <summary>
    /// True when the field code runs over more than one paragraph.
    /// </summary>
    public bool isParagraphSplitted()
    {
      return field.splitted();
    }

    /// <summary>
    /// The SVF text is the one argument of the field; further arguments other than switches
    /// (\* MERGEFORMAT and the like) are too many.
    /// </summary>
    public bool isOverArgumentSupply()
    {
      var tokens = field.tokens();
      return tokens.Count > 1 && !FieldTokenizeResult.isSwitch(tokens[1]);
    }

    /// <returns>"SVF:&lt;TYPE&gt;:&lt;Name&gt; attr='v' …", the text that SMData.parse reads.</returns>
    public string getSMDataString()
    {
      return field.decidedName();
    }

    /// <returns>The list (table row) that the field sits in, or null.</returns>
    public ListDef getRelatedListDef()
    {
      return listDef;
    }

    /// <returns>The field as read by the OOXML library, a <c>landenex.ooxlib.structures.wml.Field</c>.</returns>
    public object getWordField()
    {
      return field;
    }

    public override string ToString()
    {
      return field.fieldCode();
    }
  }

}
