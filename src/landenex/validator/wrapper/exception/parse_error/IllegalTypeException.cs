/*
 * Parse error for a type that cannot be specified, holding the offending type text for getTypeStr.
 */
namespace landenex.validator.wrapper.exception.parse_error {
  
  /** 指定できない型 */
  public sealed class IllegalTypeException : AbstractParseErrorException {

    private string typeStr;

    public IllegalTypeException(string typeStr)
    {
      this.typeStr = typeStr;
    }

    public string getTypeStr()
    {
      return typeStr;
    }
  }

}
