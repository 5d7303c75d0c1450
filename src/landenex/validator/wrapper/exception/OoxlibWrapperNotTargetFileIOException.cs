/*
 * An IOException with a fixed message whose Reason value, read through getReason, tells why the
 * input was refused as a Word file.
 */
using System.IO;

namespace landenex.validator.wrapper.exception {

  public sealed class OoxlibWrapperNotTargetFileIOException : IOException {

     public enum Reason {
       NOT_ZIP,
       NOT_STANDARD_DOCX,
       NOT_SUPPORT_COMPATIBLE_VERSION,
     }

     private Reason reason;

    public OoxlibWrapperNotTargetFileIOException(Reason reason)
      : base("Not target Word file.")
    {
      this.reason = reason;
    }

    public Reason getReason()
    {
      return reason;
    }
  }

}
