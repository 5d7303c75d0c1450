/*
 * Raised by AttrParser when a key is already present in the target map; it carries that key for
 * reporting.
 */
namespace landenex.validator.wrapper.exception.parse_error {
  
  /** 同じ属性キーが複数見つかった場合 */
  public class AttributeKeyFoundTwiceException : AbstractAttrParseErrorException {
    
    private string attrKey;

    public AttributeKeyFoundTwiceException(string attrKey)
    {
      this.attrKey = attrKey;
    }

    public string getAttrKey()
    {
      return attrKey;
    }
  }

}
