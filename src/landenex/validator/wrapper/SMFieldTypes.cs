using landenex.ooxlib.compat;

namespace landenex.validator.wrapper {

  /// <summary>
  /// Attributes of <c>SMFieldType</c>.
  /// </summary>
  public class SMFieldTypes {

    /// <summary>
    /// The type as written in the field code, "SVF:&lt;name&gt;:…".
    /// </summary>
    public class NameAttribute : System.Attribute, EnumAttribute<string> {
      public string Value { get; private set; }
      public NameAttribute(string value)
      {
        Value = value;
      }
    }

    /// <summary>
    /// Whether a field of this type must carry a name.
    /// </summary>
    public class NameRequiredAttribute : System.Attribute, EnumAttribute<bool> {
      public bool Value { get; private set; }
      public NameRequiredAttribute(bool value)
      {
        Value = value;
      }
    }
  }
}
