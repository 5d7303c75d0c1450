/*
 * Reads the attributes placed on TagType members: the element a tag maps to, its parent tag type,
 * the item class it builds and a set of flag bits. Each flag helper ANDs the single FlagAttribute
 * integer with one Flag constant, so one tag can carry several flags at once.
 */
using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  static class TagTypeExtension {
    public static ElementType getElementType(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.ElementTypeAttribute>().Value;
    }

    /// <summary>
    /// Goes through the tag's ElementType to that member's ElementName attribute.
    /// </summary>
    public static string getElementName(this TagType value)
    {
      return value.getElementType().getElementName();
    }

    public static TagType getParentType(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.TagTypeAttribute>().Value;
    }

    public static System.Type getItemClass(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.ItemTypeAttribute>().Value;
    }

    // ここから先は, フラグ判定系のメソッドとなる.

    public static bool isFreeContainer(this TagType value)
    {
      // Makes the same test as the getFlag-based helpers below, but reads the attribute directly.
      return (value.GetAttribute<TagType, TagTypes.FlagAttribute>().Value
        & Flag.FREE_CONTAIER) != 0;
    }

    /// <summary>
    /// For example, a tag flagged FIELD_ITEM | ACCEPT_TEXT_NODE answers true to both isFieldItem
    /// and isAcceptTextNode.
    /// </summary>
    private static int getFlag(this TagType value)
    {
      return value.GetAttribute<TagType, TagTypes.FlagAttribute>().Value;
    }

    public static bool isTerminalItem(this TagType value)
    {
      return (value.getFlag() & Flag.TERMINAL_ITEM) != 0;
    }

    public static bool isFieldItem(this TagType value)
    {
      return (value.getFlag() & Flag.FIELD_ITEM) != 0;
    }

    public static bool isAcceptTextNode(this TagType value)
    {
      return (value.getFlag() & Flag.ACCEPT_TEXT_NODE) != 0;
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
      /// Without an argument, Value stays at TagType's zero value, and getParentType then returns
      /// that value.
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
