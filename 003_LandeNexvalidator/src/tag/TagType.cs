using landenex.validator.taginstance;
using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  /** 「タグ」を型で表現したもの */
  public enum TagType {
    /** <Form> */
    [TagTypes.ElementTypeAttribute(ElementType.FORM)]
    [TagTypes.ItemType(typeof(FormTag))]
    [TagTypes.Flag(1)]
    FORM,

    /** <item> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM)]
    [TagTypes.TagTypeAttribute(FORM)]
    [TagTypes.ItemType(typeof(ItemTag))]
    [TagTypes.Flag(1)]
    ITEM,
    /** <item-name></item-name> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM)]
    [TagTypes.TagType(ITEM)]
    [TagTypes.ItemType(typeof(ItemTag))]
    [TagTypes.Flag(1 | 16 | 32)]
    ITEM_ALIAS_MAYBE_REPEAT,
    /** <itemBlockBody> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_BLOCK_BODY)]
    [TagTypes.TagType(ITEM)]
    [TagTypes.ItemType(typeof(ItemBlockBodyTag))]
    [TagTypes.Flag(1)]
    ITEM_BLOCK_BODY,
    /** <item-list></item-list> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_LIST)]
    [TagTypes.TagType(ITEM)]
    [TagTypes.ItemType(typeof(ItemListTag))]
    [TagTypes.Flag(1)]
    ITEM_LIST,
    /** set configration for item-list */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_LIST_COLUMNS)]
    [TagTypes.TagType(ITEM_LIST)]
    [TagTypes.ItemType(typeof(ValueTag))]
    [TagTypes.Flag(2)]
    ITEM_LIST_COLUMNS,
    /** <item-list-rows> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_LIST_ROWS)]
    [TagTypes.TagType(ITEM_LIST)]
    [TagTypes.ItemType(typeof(ItemListRowsTag))]
    [TagTypes.Flag(1)]
    ITEM_LIST_ROWS,
    /** <item-table> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE)]
    [TagTypes.TagType(ITEM)]
    [TagTypes.ItemType(typeof(ItemTableTag))]
    [TagTypes.Flag(1)]
    ITEM_TABLE,
    /** <item-table-columns> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_COLUMNS)]
    [TagTypes.TagType(ITEM_TABLE)]
    [TagTypes.ItemType(typeof(SectionTag))]
    [TagTypes.Flag(1)]
    ITEM_TABLE_COLUMNS,
    /** <item-table-columns-0> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_COLUMNS)]
    [TagTypes.TagType(ITEM_TABLE_COLUMNS)]
    [TagTypes.ItemType(typeof(ValueTag))]
    [TagTypes.Flag(2)]
    ITEM_TABLE_COLUMNS_0,
    /** <item-table-header> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_HEADER)]
    [TagTypes.TagType(ITEM_TABLE)]
    [TagTypes.ItemType(typeof(TableHeaderTag))]
    [TagTypes.Flag(1)]
    ITEM_TABLE_HEADER,
    /** <item-table-row-0, 1> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_HEADER)]
    [TagTypes.TagType(ITEM_TABLE_HEADER)]
    [TagTypes.ItemType(typeof(ValueTag))]
    [TagTypes.Flag(2)]
    ITEM_TABLE_HEADER_I,
    /** <item-table-cell> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_CELL)]
    [TagTypes.TagType(ITEM_TABLE)]
    [TagTypes.ItemType(typeof(ItemTableCellTag))]
    [TagTypes.Flag(1)]
    ITEM_TABLE_CELL,
    /** <item-table-cell-0, 1, ...> */
    [TagTypes.ElementTypeAttribute(ElementType.ITEM_TABLE_CELL)]
    [TagTypes.TagType(ITEM_TABLE_CELL)]
    [TagTypes.ItemType(typeof(ValueTag))]
    [TagTypes.Flag(2)]
    ITEM_TABLE_CELL_I,

    /** <textItem> */
    [TagTypes.ElementTypeAttribute(ElementType.TEXT_ITEM)]
    [TagTypes.TagType(ITEM)]
    [TagTypes.ItemType(typeof(TextItemTag))]
    [TagTypes.Flag(8)]
    TEXT_ITEM,
    /** <textLine> */
    [TagTypes.ElementTypeAttribute(ElementType.TEXT_LINE)]
    [TagTypes.TagType(TEXT_ITEM)]
    [TagTypes.ItemType(typeof(TextLineTag))]
    [TagTypes.Flag(16)]
    TEXT_LINE,
    /** <field/> */
    [TagTypes.ElementTypeAttribute(ElementType.FIELD)]
    [TagTypes.TagType(TEXT_LINE)]
    [TagTypes.ItemType(typeof(FieldTag))]
    [TagTypes.Flag(4 | 8)]
    FIELD,
  }

  /// <summary>
  /// Attribute lookups are assumed present; a member missing one throws NullReferenceException.
  /// </summary>
  static class TagTypeExtension {
    public static ElementType getElementType(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.ElementTypeAttribute>().Value;
    }

    public static string getElementName(this TagType value)
    {
      return value.getElementType().getElementName();
    }

    public static TagType getParentType(this TagType value)
    {
      // The argument is the enum value whose tag is expected as this tag's parent.
      return value.GetAttribute<TagType, TagTypes.TagTypeAttribute>().Value;
    }

    public static System.Type getItemClass(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.ItemTypeAttribute>().Value;
    }

    // ここから先は, フラグ判定系のメソッドとなる.

    public static bool isFreeContainer(this TagType value)
    {
      // Flag bits: 1 free container, 2 terminal, 4 field, 8 accepts text. Bits 16 and 32 have no
      // test here.
      return (value.GetAttribute<TagType, TagTypes.FlagAttribute>().Value
        & 1) != 0;
    }

    private static int getFlag(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.FlagAttribute>().Value;
    }

    public static bool isTerminalItem(this TagType value)
    {
      return (value.getFlag() & 2) != 0;
    }

    public static bool isFieldItem(this TagType value)
    {
      return (value.getFlag() & 4) != 0;
    }

    public static bool isAcceptTextNode(this TagType value)
    {
      return (value.getFlag() & 8) != 0;
    }
  }

  public class TagTypes {

    public class ElementTypeAttribute : System.Attribute, EnumAttribute<ElementType> {
      public ElementType Value { get; private set; }
      public ElementTypeAttribute(ElementType value)
      {
        Value = value;
      }
    }

    public class TagTypeAttribute : System.Attribute, EnumAttribute<TagType> {
      public TagType Value { get; private set; }
      public TagTypeAttribute(TagType value)
      {
        Value = value;
      }
      /// <summary>
      /// With no argument Value stays at the enum default, FORM.
      /// </summary>
      public TagTypeAttribute()
      {
      }
    }

    public class ItemTypeAttribute : System.Attribute, EnumAttribute<System.Type> {
      public System.Type Value { get; private set; }
      public ItemTypeAttribute(System.Type value)
      {
        Value = value;
      }
    }

    public class FlagAttribute : System.Attribute, EnumAttribute<int> {
      public int Value { get; private set; }
      public FlagAttribute(int value)
      {
        Value = value;
      }
    }
  }
}
