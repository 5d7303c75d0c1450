/*
 * Parses attribute text of the form key='value' into an ordered map, using a fresh StringParser
 * over the text on each call. parseTop loops over whitespace, an identifier key, an equals sign
 * and a quoted value until the text ends. Syntax errors come from StringParser as
 * AttrSyntaxErrorException, which parse fills with the full text before rethrowing.
 */
using System.Text;
using landenex.validator.wrapper.exception.parse_error;
using landenex.ooxlib.compat;

namespace landenex.validator.wrapper.parser
{
  /**
   * パース対象の属性文字列の文法は以下の通りとする.
   * attributeText ::= S* Attribute*
   * Attribute ::= Key S* "=" S* Value
   * Key ::= IDENT
   * Value ::= "'" ANY* "'"
   * IDENT ::= [_a-zA-Z][_a-zA-Z0-9:]*
   * ANY ::= "''" | [^']
   */
  public class AttrParser {

    public static readonly System.Text.RegularExpressions.Regex keyPattern
      = new System.Text.RegularExpressions.Regex("[_A-Za-z][_A-Za-z0-9:]*"); // IDENT

    public const char APOSTROPHE = '\'';
    public static readonly string APOSTROPHE_STR = APOSTROPHE.ToString();
    public static readonly string W_APOSTROPHE = APOSTROPHE_STR + APOSTROPHE_STR;

    private StringParser parser;

    public static void parse(string attrsStr, LinkedHashMap<string, string> attrMap)
    {
      try {
        new AttrParser(attrsStr).parseTop(attrMap);
      } catch (AttrSyntaxErrorException ex) {
        ex.setContents(attrsStr);
        throw ex;
      }
    }

    private AttrParser(string attrStr)
    {
      this.parser = new StringParser(attrStr);
    }

    private void parseTop(LinkedHashMap<string, string> attrMap)
    {
      while (true) {
        parser.skipSpacesIf();
        // Whitespace between attributes is optional, so "a='1'b='2'" yields both entries.
        if (parser.isEndOfLine()) {
          break;
        }
        string key = readKey();
        // Keys the caller already put in the map also count as duplicates, and entries added
        // before an error remain in the map.
        if (attrMap.ContainsKey(key)) {
          throw new AttributeKeyFoundTwiceException(key);
        }
        parser.skipSpacesIf();
        parser.skip("=");
        parser.skipSpacesIf();
        string value = readValue();
        attrMap.Add(key, value);
      }
    }

    public string readKey()
    {
      return parser.readRegex(keyPattern); // IDENT
    }

    public string readValue()
    {
      StringBuilder sb = new StringBuilder();
      parser.skip(APOSTROPHE_STR); // open-APOSTROPHE
      while (true) {
        // The doubled form is tested before readChar, so 'it''s' yields it's; a value with no
        // closing apostrophe reaches the end, where readChar throws.
        if (parser.readStringIf(W_APOSTROPHE)) {
          sb.Append(APOSTROPHE); // escaped APOSTROPHE
        } else {
          char ch = parser.readChar();
          if (ch == APOSTROPHE) {
            break; // close-APOSTROPHE
          } else {
            sb.Append(ch);
          }
        }
      }
      return sb.ToString();
    }
  }
}
