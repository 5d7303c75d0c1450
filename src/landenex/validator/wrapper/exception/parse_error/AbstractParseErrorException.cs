using System;

namespace landenex.validator.wrapper.exception.parse_error {
  
  /** パースエラー */
  public abstract class AbstractParseErrorException : Exception {
  }

}
