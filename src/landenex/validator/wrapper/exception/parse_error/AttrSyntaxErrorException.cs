/*
 * Syntax error raised by StringParser with the character offset where parsing failed;
 * AttrParser.parse adds the whole attribute text through setContents before rethrowing, and
 * contents stays empty until then.
 */
namespace landenex.validator.wrapper.exception.parse_error {

  /** 属性構文エラー */
  public sealed class AttrSyntaxErrorException : AbstractAttrParseErrorException {

    private string contents = "";
    private int errorPos;

    public AttrSyntaxErrorException(int errorPos)
    {
      this.errorPos = errorPos;
    }

    public void setContents(string attrsStr)
    {
      this.contents = attrsStr;
    }

    public string getContents()
    {
      return contents;
    }

    public int getErrorPos()
    {
      return errorPos;
    }
  }

}
