/*
 * Each test gets a new Excel application with one workbook and a freshly started add-in. Dialogs
 * raised by commands go to a RecordingMessageBox, and the tests check its Shown list. Commands run
 * on the active sheet through RunBehindLicenceCheck. Results are read back either as the SVF tag
 * parsed from a cell's formula or as the sheet's defined names. Dispose shuts the add-in down and
 * clears the static input-box handler, so one test's prompt answers cannot leak into another.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using SVFCloud.Excel;
using SVFCloud.Excel.App.Commands;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using Tests.WinForms;
using Xunit;
using ExcelApplication = Microsoft.Office.Interop.Excel.Application;

namespace Tests.Excel
{
    /// <summary>
    /// The Excel add-in started as Excel starts it, on a stand-in workbook. The item commands are
    /// made as the ribbon makes them and run from the step after the licence check (DoExecute,
    /// AfterExecute); the check itself is never passed over.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with its
        /// own application and workbook.
        /// </summary>
        private readonly ExcelApplication app = new ExcelApplication();
        private readonly ThisAddIn addIn;
        private readonly MainRibbon ribbon;
        private readonly RecordingMessageBox messages = new RecordingMessageBox();

        public CoreTests()
        {
            // The workbook is added before Start so the add-in begins with an active sheet, which
            // the first asserts of the ribbon test rely on.
            app.Workbooks.Add();
            addIn = ExcelAddIn.Start(app);
            ribbon = addIn.Ribbon;
            // This is set after Start, replacing the add-in's own box. RunBehindLicenceCheck hands
            // this same service to each command, so confirmations land in messages.
            addIn.MessageBoxService = messages;
        }

        public void Dispose()
        {
            // InputBoxHandler is static, so leaving it set would answer range prompts in later
            // tests.
            ExcelApplication.InputBoxHandler = null;
            addIn.OnShutdown();
            addIn.Dispose();
        }

        private Worksheet Sheet => addIn.ActiveSheet.Worksheet;

        private RibbonControl Control(string name)
        {
            var controls = ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).ToList();
            // Menu items are taken from a copy made by ToList. AddRange over a lazy query of the
            // same list would enumerate it while it grows. Only items nested one level inside a
            // menu are reached.
            controls.AddRange(controls.OfType<RibbonMenu>().SelectMany(m => m.Items).ToList());
            // Single throws when no control, or more than one, has the name, so a renamed control
            // fails the test here.
            return controls.Single(c => c.Name == name);
        }

        private void RunBehindLicenceCheck(AbstractCommand<Spreadsheet> command) => ExcelAddIn.RunBehindLicenceCheck(addIn, command);

        private static XElement Tag(Range cell) => ExcelAddIn.Tag(cell);

        [Fact]
        public void StartCreatesRibbonAndEnablesSheetButtonsOnlyWithASheet()
        {
            Assert.Equal("SVF Cloud", ribbon.Tabs.Single().Label);
            Assert.NotNull(SVFCloud.Excel.Properties.Resources.FAVICON);
            Assert.Equal("Attribute", new System.Resources.ResourceManager(typeof(SVFCloud.Excel.Resources.Prop.Category)).GetString("Attribute"));
            Assert.True(Control("addTextButton").Enabled);
            Assert.True(Control("addListMenu").Enabled);
            Assert.True(Control("errorCheckButton").Enabled);
            // Salesforce stays off until an activation allows it.
            Assert.False(Control("loginButton").Enabled);
            Assert.False(Control("selectObjectButton").Enabled);

            // Closing the only workbook leaves no active sheet, and the sheet-bound buttons turn
            // off.
            app.ActiveWorkbook.Close();
            Assert.Null(addIn.ActiveSheet);
            Assert.False(Control("addTextButton").Enabled);
            Assert.False(Control("addBarcodeMenu").Enabled);
            Assert.False(Control("editItemButton").Enabled);

            // A new workbook turns them back on without restarting the add-in.
            app.Workbooks.Add();
            Assert.True(Control("addTextButton").Enabled);
        }

        [Fact]
        public void FixedListWritesListTagAndSheetLocalName()
        {
            // A name left by a deleted tag is dropped after the new list's name is added.
            Sheet.Names.Add("SVF_Field_1", Sheet.Cells[1, 10]);
            // The handler answers Excel's range prompt, and the address it returns becomes the
            // list range and the target of SVF_List_1.
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$D$4";
            RunBehindLicenceCheck(new AddFixedListCommand());
            Assert.Equal(1, Sheet.Names.Count);

            var list = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("List", list.Name.LocalName);
            Assert.Equal("SVF_List_1", (string)list.Attribute("name"));
            Assert.Equal("false", (string)list.Attribute("extend"));
            Assert.Equal("1", (string)list.Attribute("recordRows"));
            Assert.Equal("$B$2:$D$4", Sheet.Names.Item("SVF_List_1").RefersToRange.get_Address(true, true, XlReferenceStyle.xlA1));

            // A second list replaces the first after confirming: one list name stays.
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$F$2:$G$3";
            RunBehindLicenceCheck(new AddFixedListCommand());
            Assert.Contains(SVFCloud.Excel.Resources.Messages.DIALOG_TEXT_ALREADY_EXIST_LIST, messages.Shown);
            Assert.Equal(1, Sheet.Names.Count);
            Assert.Equal("$F$2:$G$3", Sheet.Names.Item("SVF_List_1").RefersToRange.get_Address(true, true, XlReferenceStyle.xlA1));
            // B2, the first list's top-left cell, held its tag; an empty formula there shows that
            // tag was cleared when the second list replaced it.
            Assert.Equal("", (string)Sheet.Cells[2, 2].Formula);
        }

        [Fact]
        public void AddFieldThenConvertKeepsName()
        {
            // Cells[3, 1] is A3. The command writes into the selected cell, so A3 is selected
            // first.
            Sheet.Cells[3, 1].Select();
            RunBehindLicenceCheck(new AddTextCommand());
            var field = Tag(Sheet.Cells[3, 1]);
            Assert.Equal("Field", field.Name.LocalName);
            Assert.Equal("text", (string)field.Attribute("type"));
            Assert.Equal("", (string)field.Attribute("name"));

            // A hand-written text field stands in for an existing tag. Converting it to a number
            // changes only the type and keeps name and value.
            Sheet.Cells[3, 1].Value = "<Field name=\"Amount\" type=\"text\" value=\"Amount__c\"/>";
            RunBehindLicenceCheck(new AddNumberCommand());
            field = Tag(Sheet.Cells[3, 1]);
            Assert.Equal("number", (string)field.Attribute("type"));
            Assert.Equal("Amount", (string)field.Attribute("name"));
            Assert.Equal("Amount__c", (string)field.Attribute("value"));
            // Converting a field in place raises no dialog.
            Assert.Empty(messages.Shown);
        }

        [Fact]
        public void QrBarcodeWritesQrAttributes()
        {
            Sheet.Cells[1, 2].Select();
            // The symbol picks the barcode kind; with qr_model2 the field also gets the two QR
            // attributes checked below.
            RunBehindLicenceCheck(new AddBarcodeCommand() { Symbol = "qr_model2" });
            var field = Tag(Sheet.Cells[1, 2]);
            Assert.Equal("barcode", (string)field.Attribute("type"));
            Assert.Equal("qr_model2", (string)field.Attribute("symbol"));
            Assert.Equal("h", (string)field.Attribute("qrErrorCorrectionLevel"));
            Assert.Equal("0", (string)field.Attribute("qrVersion"));
        }

        [Fact]
        public void AddFormReplacesEarlierFormAfterConfirming()
        {
            // C5 holds an earlier form. Adding a form at A1 asks for confirmation, then clears C5
            // and writes the new form at A1.
            Sheet.Cells[5, 3].Value = "<Form linkSheet=\"\"/>";
            Sheet.Cells[1, 1].Select();
            RunBehindLicenceCheck(new AddFormCommand());
            Assert.Contains(SVFCloud.Excel.Resources.Messages.DIALOG_TEXT_ALREADY_EXIST_FORM, messages.Shown);
            Assert.Equal("", (string)Sheet.Cells[5, 3].Formula);
            Assert.Equal("Form", Tag(Sheet.Cells[1, 1]).Name.LocalName);
        }

        [Fact]
        public void CellTagParsesSiblingsAndRefusesBadXml()
        {
            // The parse gives four nodes: the leading space, the comment and the two elements.
            // Elements() skips the first two and keeps the sibling tags in order.
            var cell = CellTag.CreateCell(" <!-- note --><List name=\"a\"/><Field name=\"b\"/>");
            Assert.Equal(new[] { "List", "Field" }, cell.Elements().Select(e => e.Name.LocalName));
            Assert.Equal(4, cell.Nodes().Count());
            // An unclosed element is refused with XmlException instead of being parsed leniently.
            Assert.Throws<XmlException>(() => CellTag.CreateCell("<Field name=\"b\">"));
        }

        [Fact]
        public void SpreadsheetKeepsOneSobjectName()
        {
            var sheet = addIn.ActiveSheet;
            Assert.Null(sheet.GetSobjectName());
            // Only the last name set is kept, so Opportunity replaces Account.
            sheet.SetSobjectName("Account");
            sheet.SetSobjectName("Opportunity");
            Assert.Equal("Opportunity", addIn.ActiveSheet.GetSobjectName());
        }
    }
}
