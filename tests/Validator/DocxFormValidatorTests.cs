/*
 * Builds minimal .docx packages in a temporary file and runs DocxFormValidator over them with the
 * Word-driver flags. Well-formed SVF merge fields must pass, while bad attributes and duplicate
 * names must raise a FormConvertException whose messages carry a key, text for each culture and
 * the offending field. Each test calls Write before validating, and Dispose deletes the file. The
 * last test checks that a cloned NexProperties still uses the locale loader set on the original.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using landenex.validator;
using landenex.ooxlib.compat;
using landenex.validator.exception;
using landenex.validator.landenex;
using Xunit;

namespace Tests.Validator
{
    /// <summary>
    /// Runs the .docx template check on small documents made here, with the merge fields the Word
    /// add-in inserts, written as Word writes them: complex fields in paragraph runs.
    /// </summary>
    public class DocxFormValidatorTests : IDisposable
    {
        /// <summary>
        /// Every element built here is in the WordprocessingML main namespace.
        /// </summary>
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        /// <summary>
        /// The path is unique for each test instance, because xUnit creates a new instance for
        /// every test; tests therefore never share a file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "validator-" + Guid.NewGuid().ToString("N") + ".docx");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>A paragraph holding text and a MERGEFIELD with the given SVF text.</summary>
        private static XElement Paragraph(string svf)
        {
            // Builds the field in separate runs: a begin fldChar, the instruction text with
            // xml:space preserve so its surrounding spaces survive, a separate fldChar, the shown
            // result and an end fldChar. The result is the first word of the SVF text between
            // guillemets, so "SVF:TEXT:Title value='Name'" shows «SVF:TEXT:Title».
            return new XElement(W + "p",
                new XElement(W + "r", new XElement(W + "t", "Value: ")),
                new XElement(W + "r", new XElement(W + "fldChar", new XAttribute(W + "fldCharType", "begin"))),
                new XElement(W + "r", new XElement(W + "instrText", new XAttribute(XNamespace.Xml + "space", "preserve"), " MERGEFIELD \"" + svf + "\" ")),
                new XElement(W + "r", new XElement(W + "fldChar", new XAttribute(W + "fldCharType", "separate"))),
                new XElement(W + "r", new XElement(W + "t", "«" + svf.Split(' ')[0] + "»")),
                new XElement(W + "r", new XElement(W + "fldChar", new XAttribute(W + "fldCharType", "end"))));
        }

        /// <summary>A table with one row whose cells hold the given fields: the list.</summary>
        private static XElement Row(params string[] svfs)
        {
            // Every cell gets a fixed tcW width of 2000 in its properties. The test with bare
            // cells shows that the validator does not need them.
            return new XElement(W + "tbl",
                new XElement(W + "tr", svfs.Select(svf =>
                    new XElement(W + "tc", new XElement(W + "tcPr", new XElement(W + "tcW", new XAttribute(W + "w", "2000"))), Paragraph(svf)))));
        }

        private void Write(params XElement[] content)
        {
            // sectPr comes after the content, as the last child of the body.
            var document = new XDocument(new XElement(W + "document", new XAttribute(XNamespace.Xmlns + "w", W),
                new XElement(W + "body", content, new XElement(W + "sectPr"))));
            // FileMode.Create overwrites any earlier package at this path. The package gets one
            // part plus a package-level officeDocument relationship to it, which is how a reader
            // finds the main document part.
            using (var package = Package.Open(path, FileMode.Create, FileAccess.ReadWrite))
            {
                var part = package.CreatePart(new Uri("/word/document.xml", UriKind.Relative),
                    "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                using (var stream = part.GetStream(FileMode.Create, FileAccess.Write))
                {
                    document.Save(stream);
                }
                package.CreateRelationship(part.Uri, TargetMode.Internal,
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
            }
        }

        private static DocxFormConvertParam Param()
        {
            // Every validation here uses the flags for the Word driver.
            return DocxFormConvertParam.createInstance(DocxFormConvertParam.FLAGS_FOR_WORD_DRIVER);
        }

        /// <summary>
        /// Opens the file as a stream and returns the exception that validate must throw; the test
        /// fails if validate returns normally.
        /// </summary>
        private FormConvertException Fails()
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return Assert.Throws<FormConvertException>(() => new DocxFormValidator().validate(fs, Param()));
            }
        }

        [Fact]
        public void ValidTemplatePasses()
        {
            // Covers TEXT, NUMBER, DATE, a BARCODE with QR attributes, and a table row opened by
            // LIST_START in its first cell.
            Write(Paragraph("SVF:TEXT:Title value='Name'"),
                Paragraph("SVF:NUMBER:Amount value='Amount' format='#,##0'"),
                Paragraph("SVF:DATE:Closed value='CloseDate' format='yyyy/MM/dd'"),
                Row("SVF:LIST_START:Items", "SVF:TEXT:Product value='Product2.Name'", "SVF:NUMBER:Quantity value='Quantity' format='0.00'"),
                Paragraph("SVF:BARCODE:Code value='Id' symbol='qr_model2' width='50mm' height='50mm' qrErrorCorrectionLevel='h' qrVersion='0'"));

            // Passing means validate returns without throwing.
            new DocxFormValidator().validate(path, Param());
        }

        [Fact]
        public void ListRowWhoseCellsHaveNoPropertiesPasses()
        {
            Write(new XElement(W + "tbl", new XElement(W + "tr",
                new XElement(W + "tc", Paragraph("SVF:LIST_START:Items")),
                new XElement(W + "tc", Paragraph("SVF:TEXT:Product value='Product2.Name'")))));

            new DocxFormValidator().validate(path, Param());
        }

        [Fact]
        public void BadAttributeFails()
        {
            // Two faults in two fields: TEXT gets an attribute name it does not know, and IMAGE
            // gets a width that is not a length.
            Write(Paragraph("SVF:TEXT:Title value='Name' colour='red'"),
                Paragraph("SVF:IMAGE:Logo value='Logo' width='wide'"));

            var messages = Fails().getMessages();

            // One message per fault, in document order.
            Assert.Equal(new[] { "P2.UnknownAttributeKey", "P2.IllegalAttributeValue" }, messages.Select(m => m.getMsgKey()));
            Assert.Equal("The field \"Title\" has an unknown attribute \"colour\".", messages[0].getMessage(System.Globalization.CultureInfo.InvariantCulture));
            // StartsWith, because the message continues past this sentence.
            Assert.StartsWith("The value \"wide\" of the attribute \"width\" of the field \"Logo\" is not valid.", messages[1].getMessage(System.Globalization.CultureInfo.InvariantCulture));
            // The same message key rendered for ja-JP; the text depends on the culture passed to
            // getMessage.
            Assert.Equal("フィールド「Title」に不明な属性「colour」があります。", messages[0].getMessage(new System.Globalization.CultureInfo("ja-JP")));
            Assert.Equal("Title", messages[0].getTagName());
        }

        [Fact]
        public void DuplicateNameFails()
        {
            // The two names differ only in letter case and still count as the same name. The
            // message quotes the second, lowercase one, and getSMField points at that field.
            Write(Paragraph("SVF:TEXT:Title value='Name'"),
                Paragraph("SVF:TEXT:title value='Subject'"));

            var message = Assert.Single(Fails().getMessages());

            Assert.Equal("P2.ValueOfNameFoundTwice2", message.getMsgKey());
            Assert.Equal("The field name \"title\" is used more than once.", message.getMessage(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Contains("SVF:TEXT:title", message.getSMField().ToString());
        }

        /// <summary>
        /// Answers every locale with a single title property.
        /// </summary>
        private class JapaneseLoader : NexProperties.LocalePropertiesLoader
        {
            public NexProperties loadProperties(Locale locale) => Properties("title=タイトル");
        }

        /// <summary>
        /// Builds NexProperties from in-memory UTF-8 text in key=value form.
        /// </summary>
        private static NexProperties Properties(string text) => NexProperties.createInstance(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))));

        [Fact]
        public void ClonedMessagesKeepTheLoadedLocale()
        {
            var messages = Properties("title=Title");
            messages.setLocalePropertiesLoader(new JapaneseLoader());
            var japan = new Locale("ja", "JP");
            // The ja-JP lookup goes through the loader, not through the base text, whose title is
            // Title.
            Assert.Equal("タイトル", messages.getProperty("title", "none", japan));

            // The clone must give the same answer, so the loader set on the original carries over
            // through Clone.
            Assert.Equal("タイトル", ((NexProperties)messages.Clone()).getProperty("title", "none", japan));
        }
    }
}
