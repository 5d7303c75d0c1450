namespace landenex.validator.wrapper.exception.parse_error {
  /** 属性パースエラー */
  public abstract class AbstractAttrParseErrorException : AbstractParseErrorException {
  }

}
