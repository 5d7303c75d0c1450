/*
 * Reads the attributes placed on FieldType members: whether a type is a text field, and the outer
 * name it is known by. It also keeps a static dictionary from outer name back to type, so that
 * valueOfOuterName can resolve a name in one lookup.
 */
using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  static class FieldTypeExtension {
    /// <summary>
    /// True only when the member's TextFieldAttribute was given true.
    /// </summary>
    public static bool isTextField(this FieldType value) {
      return value.GetAttribute<FieldType, FieldTypes.TextFieldAttribute>().Value;
    }
    public static string outerName(this FieldType value) {
      var outerNameAttr = value.GetAttribute<FieldType, FieldTypes.OuterNameAttribute>();
      // Without an outer name, the enum member name itself is used, for example "NUMBER".
      return outerNameAttr == null || outerNameAttr.Value == null ? System.Enum.GetName(typeof(FieldType), value) : outerNameAttr.Value;
    }
  }

  public class FieldTypes {

    private static System.Collections.Generic.Dictionary<string, FieldType> outerNameToTypeMap;

    static FieldTypes()
    {
      outerNameToTypeMap = new System.Collections.Generic.Dictionary<string, FieldType>();
      // Add throws on a duplicate key, so outer names must be unique.
      foreach (FieldType type in System.Enum.GetValues(typeof(FieldType))) {
        outerNameToTypeMap.Add(type.outerName(), type);
      }
    }

    /// <summary>
    /// The Dictionary indexer compares ordinally, so the lookup is case-sensitive, and an unknown
    /// name throws KeyNotFoundException.
    /// </summary>
    public static FieldType valueOfOuterName(string outerName)
    {
      return outerNameToTypeMap[outerName];
    }

    public class TextFieldAttribute : System.Attribute, EnumAttribute<bool> {
      public bool Value { get; private set; }
      public TextFieldAttribute(bool value)
      {
        Value = value;
      }
    }

    public class OuterNameAttribute : System.Attribute, EnumAttribute<string> {
      public string Value { get; private set; }
      public OuterNameAttribute(string value)
      {
        Value = value;
      }
      /// <summary>
      /// Leaves Value null, which outerName treats the same as a missing attribute.
      /// </summary>
      public OuterNameAttribute()
      {
      }
    }
  }
}
