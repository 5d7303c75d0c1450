/*
 * Parse error with no data of its own, for a missing name.
 */
namespace landenex.validator.wrapper.exception.parse_error {
  
  /** name指定なしの例外 */
  public sealed class NameEmptyException : AbstractParseErrorException {

    public NameEmptyException()
    {
    }
  }

}
