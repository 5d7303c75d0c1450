using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  /**
   * <code><w:p></code> 要素にマークアップされたタグ要素の具象クラス型.
   * <p>
   * <ul>
   * <li> 自由なブロックコンテナ要素の例
   *   <ul>
   *   <li> <code>Form</code>
   *   <li> <code>item</code>
   *   <li> <code>itemBlockBody</code>
   * </ul>
   * </ul>
   */
  public enum ElementType {
    /// <summary>
    /// Each element name must be unique because the static map below is keyed by it; a duplicate
    /// throws when the type is first used.
    /// </summary>
    [ElementTypes.ElementName("Form")]
    FORM,

    [ElementTypes.ElementName("item")]
    ITEM,
    [ElementTypes.ElementName("itemBlockBody")]
    ITEM_BLOCK_BODY,
    [ElementTypes.ElementName("item-list")]
    ITEM_LIST,
    [ElementTypes.ElementName("item-list-columns")]
    ITEM_LIST_COLUMNS,
    [ElementTypes.ElementName("item-list-rows")]
    ITEM_LIST_ROWS,
    [ElementTypes.ElementName("item-table")]
    ITEM_TABLE,
    [ElementTypes.ElementName("item-table-columns")]
    ITEM_TABLE_COLUMNS,
    [ElementTypes.ElementName("item-table-header")]
    ITEM_TABLE_HEADER,
    [ElementTypes.ElementName("item-table-cell")]
    ITEM_TABLE_CELL,

    [ElementTypes.ElementName("textItem")]
    TEXT_ITEM,
    [ElementTypes.ElementName("textLine")]
    TEXT_LINE,
    [ElementTypes.ElementName("field")]
    FIELD
  }

  static class ElementTypeExtension {
    public static string getElementName(this ElementType value) {
      // Every member must carry ElementName, or this dereferences null.
      return value.GetAttribute<ElementType, ElementTypes.ElementName>().Value;
    }
  }

  public class ElementTypes {

    private static readonly System.Collections.Generic.Dictionary<string, ElementType> elementNameToTypeMap;

    static ElementTypes()
    {
      elementNameToTypeMap = new System.Collections.Generic.Dictionary<string, ElementType>();
      // Builds a lookup from element name to type once, at class initialisation.
      foreach (ElementType type in System.Enum.GetValues(typeof(ElementType))) {
        elementNameToTypeMap.Add(ElementTypeExtension.getElementName(type), type);
      }
    }

    public class ElementName : System.Attribute, EnumAttribute<string> {
      public string Value { get; private set; }
      public ElementName(string value)
      {
        Value = value;
      }
    }
  }
}
