/*
 * Ties each ElementType member to an element name given by its ElementName attribute. A
 * name-to-type dictionary is built once, in the static constructor.
 */
using landenex.ooxlib.compat;

namespace landenex.validator.tag
{
  static class ElementTypeExtension {
    public static string getElementName(this ElementType value) {
      return value.GetAttribute<ElementType, ElementTypes.ElementName>().Value;
    }
  }

  public class ElementTypes {

    private static readonly System.Collections.Generic.Dictionary<string, ElementType> elementNameToTypeMap;

    static ElementTypes()
    {
      elementNameToTypeMap = new System.Collections.Generic.Dictionary<string, ElementType>();
      // Add throws on a repeated name, so each member needs a distinct ElementName or the type
      // fails to initialize.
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
