using System.IO;
using System.IO.Packaging;
using System.Linq;
using landenex.ooxlib;
using landenex.ooxlib.exceptions;
using landenex.ooxlib.opc.packages;
using landenex.ooxlib.opc.parts;
using landenex.validator.wrapper.exception;

namespace landenex.validator.wrapper {

  /// <summary>
  /// .docx を OOXML ライブラリで読み、WDoc を作る。
  /// </summary>
  public sealed class WDocMaker {

    private static readonly Catalog[] MAIN_PARTS = {
      Catalog.DOCUMENT, Catalog.DOCUMENT_MACROENABLED, Catalog.DOCUMENT_TEMPLATE, Catalog.DOCUMENT_TEMPLATE_MACROENABLED
    };

    private WDocMaker()
    {
    }

    /// <summary>
    /// The file is closed on return: loading has already read every part that WDoc uses.
    /// </summary>
    public static WDoc createWDocInstance(string path, bool noFont)
    {
      using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
        return createWDocInstance(fs, noFont);
      }
    }

    /// <summary>
    /// Refuses, with OoxlibWrapperNotTargetFileIOException, a file that is no zip package
    /// (NOT_ZIP), a package whose main part is no WordprocessingML document (NOT_STANDARD_DOCX),
    /// and a document in Word 97-2003 compatibility mode (NOT_SUPPORT_COMPATIBLE_VERSION). Other
    /// refusals of the library (signed, strict format, tracked revisions) come as OoxlibException.
    /// No font information is read in any case, so <c>noFont</c> changes nothing here.
    /// </summary>
    public static WDoc createWDocInstance(FileStream fs, bool noFont)
    {
      long start = fs.Position;
      checkMainPart(fs);
      fs.Position = start;
      try {
        return new WDoc(Wordprocessing.load(fs));
      } catch (OoxlibException ex) when (ex.getOoxlibMessage() == ExceptionMessage.EXC20020) {
        throw new OoxlibWrapperNotTargetFileIOException(OoxlibWrapperNotTargetFileIOException.Reason.NOT_SUPPORT_COMPATIBLE_VERSION);
      }
    }

    private static void checkMainPart(Stream s)
    {
      Package package;
      try {
        package = Package.Open(s, FileMode.Open, FileAccess.Read);
      } catch (FileFormatException) {
        throw new OoxlibWrapperNotTargetFileIOException(OoxlibWrapperNotTargetFileIOException.Reason.NOT_ZIP);
      }
      using (package) {
        var rels = package.GetRelationshipsByType(Catalog.OFFICE_DOCUMENT.getRelationshipType()).ToList();
        if (rels.Count != 1) {
          throw new OoxlibWrapperNotTargetFileIOException(OoxlibWrapperNotTargetFileIOException.Reason.NOT_STANDARD_DOCX);
        }
        var uri = PackUriHelper.ResolvePartUri(new System.Uri("/", System.UriKind.Relative), rels[0].TargetUri);
        if (!package.PartExists(uri) || !MAIN_PARTS.Any(c => c.getContentType() == package.GetPart(uri).ContentType)) {
          throw new OoxlibWrapperNotTargetFileIOException(OoxlibWrapperNotTargetFileIOException.Reason.NOT_STANDARD_DOCX);
        }
      }
    }
  }

}
