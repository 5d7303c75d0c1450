using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using landenex.validator;
using landenex.validator.exception;
using SVFCloud.UI;
using SVFCloud.Word.Models;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// Checks the merge fields of a document and lists the errors. The check runs the template
    /// validator on a .docx copy of the document, written from its Flat OPC XML
    /// (<c>Document.WordOpenXML</c>). The form is modeless and shared: a new check reuses the
    /// open form.
    /// </summary>
    public class ValidationForm : FaviconForm
    {
        private static readonly XNamespace PKG = "http://schemas.microsoft.com/office/2006/xmlPackage";
        private static readonly XNamespace RELS = "http://schemas.openxmlformats.org/package/2006/relationships";

        private static ValidationForm instance;

        private Label statusLabel;
        private ListBox errorList;
        private Button closeButton;

        public static ValidationForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ValidationForm();
                }
                return instance;
            }
        }

        private ValidationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the document and shows the result beside the parent window.
        /// </summary>
        public void Show(IWin32Window parent, IMessageBoxService messageBox, DocumentContent content, CultureInfo culture)
        {
            // A parent without a window handle (no host window) is left out: Mono's Show(owner)
            // fails on it.
            if (!Visible && (parent == null || parent.Handle == IntPtr.Zero))
            {
                Show();
            }
            else if (!Visible)
            {
                Show(parent);
            }
            Activate();
            statusLabel.Text = Messages.WAITDIALOG_TEXT_PROCESSING_ERROR_CHECK;
            errorList.Items.Clear();
            Update();
            try
            {
                var errors = Validate(content, culture);
                errorList.Items.AddRange(errors.ToArray());
                statusLabel.Text = string.Format(Messages.DIALOG_TEXT_VALIDATION_COMPLETED, errors.Count);
            }
            catch (Exception e)
            {
                statusLabel.Text = Messages.DIALOG_TEXT_VALIDATION_CANCELED;
                messageBox.Alert(this, e.Message, null, MessageBoxIconType.Warning);
            }
        }

        /// <summary>
        /// Returns the validator's messages in the given culture; an empty list when the document
        /// passes.
        /// </summary>
        public static List<string> Validate(DocumentContent content, CultureInfo culture)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
            try
            {
                WriteDocx(content.Document.WordOpenXML, path);
                new DocxFormValidator().validate(path, DocxFormConvertParam.createInstance(DocxFormConvertParam.FLAGS_FOR_WORD_DRIVER));
                return new List<string>();
            }
            catch (FormConvertException e)
            {
                return e.getMessages()
                    .Select(m => m.getSMField() == null ? m.getMessage(culture) : $"{m.getMessage(culture)} {m.getSMField()}")
                    .ToList();
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Writes the parts of a Flat OPC package into a .docx. The relationship parts become the
        /// package's relationships; the content types come from the parts.
        /// </summary>
        private static void WriteDocx(string flatOpc, string path)
        {
            var parts = XDocument.Parse(flatOpc).Root.Elements(PKG + "part").ToList();
            using (var package = Package.Open(path, FileMode.Create))
            {
                foreach (var part in parts.Where(p => !IsRelationships(p)))
                {
                    var packagePart = package.CreatePart(new Uri((string)part.Attribute(PKG + "name"), UriKind.Relative), (string)part.Attribute(PKG + "contentType"));
                    using (var stream = packagePart.GetStream())
                    {
                        var binary = part.Element(PKG + "binaryData");
                        if (binary != null)
                        {
                            var bytes = Convert.FromBase64String(binary.Value);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        else
                        {
                            new XDocument(part.Element(PKG + "xmlData").Elements().First()).Save(stream);
                        }
                    }
                }
                foreach (var part in parts.Where(IsRelationships))
                {
                    var name = (string)part.Attribute(PKG + "name");
                    // "/word/_rels/document.xml.rels" holds the relationships of "/word/document.xml",
                    // and "/_rels/.rels" those of the package.
                    var index = name.LastIndexOf("/_rels/", StringComparison.Ordinal);
                    var sourceName = name.Substring(0, index) + "/" + name.Substring(index + "/_rels/".Length, name.Length - index - "/_rels/".Length - ".rels".Length);
                    var source = sourceName == "/" ? null : package.GetPart(new Uri(sourceName, UriKind.Relative));
                    foreach (var rel in part.Descendants(RELS + "Relationship"))
                    {
                        var target = new Uri((string)rel.Attribute("Target"), UriKind.RelativeOrAbsolute);
                        var mode = (string)rel.Attribute("TargetMode") == "External" ? TargetMode.External : TargetMode.Internal;
                        if (source == null)
                            package.CreateRelationship(target, mode, (string)rel.Attribute("Type"), (string)rel.Attribute("Id"));
                        else
                            source.CreateRelationship(target, mode, (string)rel.Attribute("Type"), (string)rel.Attribute("Id"));
                    }
                }
            }
        }

        private static bool IsRelationships(XElement part)
        {
            return ((string)part.Attribute(PKG + "name")).EndsWith(".rels", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Closing only hides the form, so the next check reuses it.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void InitializeComponent()
        {
            statusLabel = new Label { Name = "statusLabel", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4) };
            errorList = new ListBox { Name = "errorList", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            closeButton = DialogLayout.CreateButton("closeButton", "Close", DialogResult.None);
            SuspendLayout();
            DialogLayout.Apply(this, errorList, false, closeButton);
            Controls.Add(statusLabel);
            ClientSize = new System.Drawing.Size(480, 320);
            Name = "ValidationForm";
            Text = "Error Check";
            closeButton.Click += (sender, e) => Hide();
            FormClosing += This_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
