using System;
using System.Collections.Generic;
using landenex.ooxlib.compat;
using landenex.validator.wrapper.exception.parse_error;
using landenex.validator.wrapper.parser;

namespace landenex.validator.wrapper {

  /// <summary>
  /// SVF フィールドの文字列 "SVF:&lt;TYPE&gt;:&lt;Name&gt; attr='v' …" を解析した結果。
  /// </summary>
  public sealed class SMData {

    private static readonly Dictionary<string, SMFieldType> nameToTypeMap = new Dictionary<string, SMFieldType>();

    static SMData()
    {
      foreach (SMFieldType type in Enum.GetValues(typeof(SMFieldType))) {
        nameToTypeMap.Add(type.GetAttribute<SMFieldType, SMFieldTypes.NameAttribute>().Value, type);
      }
    }

    private SMFieldType? type;
    private readonly LinkedHashMap<string, string> attrMap = new LinkedHashMap<string, string>();

    private SMData()
    {
    }

    /// <summary>
    /// The name ends at the first whitespace; the rest is parsed by AttrParser. The name goes into
    /// the attribute map first, as "_HIDDEN_name", so an attribute of that key counts as a repeat.
    /// An empty name is left out of the map, and is an error for types that require a name.
    /// </summary>
    public static SMData parse(string smDataString)
    {
      string prefix = Def.SVF_MARKER + ":";
      if (!smDataString.StartsWith(prefix, StringComparison.Ordinal)) {
        throw new IllegalTypeException(smDataString);
      }
      int end = prefix.Length;
      while (end < smDataString.Length && !char.IsWhiteSpace(smDataString[end])) {
        end++;
      }
      string typeAndName = smDataString.Substring(prefix.Length, end - prefix.Length);
      int colon = typeAndName.IndexOf(':');
      string typeStr = colon < 0 ? typeAndName : typeAndName.Substring(0, colon);
      string name = colon < 0 ? "" : typeAndName.Substring(colon + 1);

      SMFieldType type;
      if (!nameToTypeMap.TryGetValue(typeStr, out type)) {
        throw new IllegalTypeException(typeStr);
      }
      SMData data = new SMData();
      data.type = type;
      if (name.Length == 0) {
        if (type.GetAttribute<SMFieldType, SMFieldTypes.NameRequiredAttribute>().Value) {
          throw new NameEmptyException();
        }
      } else {
        data.attrMap.Add(Def.ATTR_NAME, name);
      }
      AttrParser.parse(smDataString.Substring(end), data.attrMap);
      return data;
    }

    public SMFieldType? getType()
    {
      return type;
    }

    /// <returns>The attributes in the order written, the name first.</returns>
    public IDictionary<string, string> getAttrMap()
    {
      return Collections.UnmodifiableMap(attrMap);
    }
  }

}
