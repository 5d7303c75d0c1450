/*
 * Parse error with no data, for arguments supplied beyond what is needed.
 */
namespace landenex.validator.wrapper.exception.parse_error {

  /** 不必要な実引数が指定されている場合 */
  public class OverArgumentSupplyException : AbstractParseErrorException {

    public OverArgumentSupplyException()
    {
    }
  }

}
