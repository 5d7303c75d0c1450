using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  /**
   * field 要素を表現するタグクラスの型.
   * <p>
   * この型は氾用的であり, 添字の中括弧の有無などの厳密な制限は一切しない.
   */
  public enum FieldType {
    /** <field disp="pulldown" name="Overseas" default="Yes"/> */
    [FieldTypes.TextField(false)]
    [FieldTypes.OuterName("pullDown")]
    PULL_DOWN,
    /** <field disp="check" name="Overseas"/> */
    [FieldTypes.TextField(false)]
    [FieldTypes.OuterName("check")]
    CHECK,

    /** <field disp="text" name="name"/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName("text")]
    TEXT_OUTER_TEXTFIELD,
    /** <field disp="text" name="name" default="..."/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName("text")]
    TEXT_OUTER_DEFAULT,

    /** <field disp="text" name={name} default="..."/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName("textDefault")]
    TEXT_DEFAULT,
    /** <field disp="text" name={姓} default="..."/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName("textDefault")]
    TEXT_DATA_DEFAULT,
    /** <field disp="textDefault" nameInner="name" defaultInner="..."/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName]
    TEXT_INNER,

    /** <field disp="area" name={name} default="..."/> */
    [FieldTypes.TextField(true)]
    [FieldTypes.OuterName("area")]
    AREA,
  }

  static class FieldTypeExtension {
    /// <summary>
    /// Every member must carry TextField, or this dereferences null.
    /// </summary>
    public static bool isTextField(this FieldType value) {
      return value.GetAttribute<FieldType, FieldTypes.TextFieldAttribute>().Value;
    }
    public static string outerName(this FieldType value) {
      var a = value.GetAttribute<FieldType, FieldTypes.OuterNameAttribute>();
      // Without an outer name, the enum member name itself is used, for example "TEXT_INNER".
      return a == null ? System.Enum.GetName(typeof(FieldType), value) : a.Value;
    }
  }

  public class FieldTypes {

    private static System.Collections.Generic.Dictionary<string, FieldType> outerNameToTypeMap;

    static FieldTypes()
    {
      outerNameToTypeMap = new System.Collections.Generic.Dictionary<string, FieldType>();
      // Several members share outer names such as "text" and "textDefault", so Add throws on the
      // duplicate key and this initialiser fails.
      foreach (FieldType type in System.Enum.GetValues(typeof(FieldType))) {
        outerNameToTypeMap.Add(type.outerName(), type);
      }
    }

    public static FieldType valueOfOuterName(string outerName)
    {
      // An unknown name throws KeyNotFoundException.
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
      /// With no argument Value stays null, which makes outerName fall back to the member name.
      /// </summary>
      public OuterNameAttribute()
      {
      }
    }
  }
}
