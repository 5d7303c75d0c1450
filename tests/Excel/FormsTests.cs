using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using SVFCloud.Excel;
using SVFCloud.Excel.App.Commands;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Update;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.Excel.Windows.Forms.Fields;
using SVFCloud.Excel.Windows.Forms.SvfItemEdit;
using SVFCloud.Excel.Windows.Forms.Update;
using DraveNix.Utilities.ComponentModel;
using Tests.Server;
using Tests.WinForms;
using Xunit;
using ExcelApplication = Microsoft.Office.Interop.Excel.Application;
using Messages = SVFCloud.Excel.Resources.Messages;

namespace Tests.Excel
{
    /// <summary>
    /// The Excel forms, opened by the commands as the ribbon makes them, from the step after the
    /// licence check (DoExecute, AfterExecute), on a stand-in workbook, with the add-in pointed at
    /// the stand-in servers. A timer on the UI thread plays the user in the dialog the command shows.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public class FormsTests : IDisposable
    {
        private readonly StandIn standIn;
        private readonly ExcelApplication app = new ExcelApplication();
        private readonly ThisAddIn addIn;
        /// <summary>
        /// Message texts in the order shown; tests assert that it is empty or that it holds exactly
        /// the expected texts.
        /// </summary>
        private readonly RecordingMessageBox messages = new RecordingMessageBox();

        public FormsTests()
        {
            // The workbook gives addIn.ActiveSheet, and so Sheet, a worksheet to work on.
            app.Workbooks.Add();
            addIn = ExcelAddIn.Start(app);
            // Both the add-in's and the controller's message boxes are replaced, so any message
            // either one shows lands in messages.Shown rather than on screen.
            addIn.MessageBoxService = addIn.MainController.MessageBoxService = messages;
            // EndInit hands the controller's message box to its login service.
            addIn.MainController.EndInit();
            // Pointed at the stand-ins after the start, whose settings upgrade would reload the settings.
            standIn = new StandIn(SCRG.Properties.Settings.Default, "excel");
        }

        public void Dispose()
        {
            // InputBoxHandler is static, so clearing it keeps one test's answer from reaching the
            // input boxes of the next test.
            ExcelApplication.InputBoxHandler = null;
            addIn.OnShutdown();
            addIn.Dispose();
            standIn.Dispose();
        }

        /// <summary>
        /// Read anew on each use, so it follows whichever sheet the add-in has active.
        /// </summary>
        private Worksheet Sheet => addIn.ActiveSheet.Worksheet;

        private static XElement Tag(Range cell) => ExcelAddIn.Tag(cell);

        private void RunBehindLicenceCheck(AbstractCommand<Spreadsheet> command) => ExcelAddIn.RunBehindLicenceCheck(addIn, command);

        /// <summary>
        /// Depth first, each control before its children, so First and Single in the tests see
        /// controls in that order; the field test relies on the name box being the form's first
        /// TextBox.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>
        /// Finds a button by the DialogResult it sets rather than by its text or name; First throws
        /// if the form has no such button.
        /// </summary>
        private static Button FindButton(Form form, DialogResult result) =>
            AllControls(form).OfType<Button>().First(b => b.DialogResult == result);

        [Fact]
        public void ExtendListOptionNoKeepsAPlainRange()
        {
            // Answers the command's range prompt with B2:C3 without showing anything.
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$C$3";
            UiThread.Run(() =>
            {
                StandIn.OnDialog<ExtendListOptionForm>((form, n) =>
                {
                    Assert.False(form.UseTopRowHeader);
                    // No keeps the cells as a plain range: the tag lands in B2, the range's top
                    // left, and carries extend="true", while the sheet gets no table.
                    FindButton(form, DialogResult.No).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new AddExtendListCommand());
            });

            var list = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("true", (string)list.Attribute("extend"));
            Assert.Equal(0, Sheet.ListObjects.Count);
        }

        [Fact]
        public void EditFieldNameWritesTheTagAndRefusesAnEmptyName()
        {
            Sheet.Cells[2, 2].Value = "<Field name=\"Old\" type=\"text\" value=\"Account.Name\" sortKey=\"3\" sortOrder=\"descending\"/>";
            Sheet.Cells[2, 2].Select();
            // Set inside the dialog: true when OK with an empty name left the form visible and its
            // DialogResult None, i.e. the empty name was refused.
            var refused = false;
            UiThread.Run(() =>
            {
                StandIn.OnDialog<SvfTextFieldEditForm>((form, n) =>
                {
                    var name = AllControls(form).OfType<TextBox>().First();
                    Assert.Equal("Old", name.Text);
                    name.Text = "";
                    FindButton(form, DialogResult.OK).PerformClick();
                    // The second OK, with a name filled in, closes the form and writes the tag.
                    refused = form.Visible && form.DialogResult == DialogResult.None;
                    name.Text = "Title";
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new EditItemCommand());
            });

            Assert.True(refused);
            // Only the name changes; type, value, sortKey and sortOrder come back as they were
            // written.
            var field = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("Title", (string)field.Attribute("name"));
            Assert.Equal("text", (string)field.Attribute("type"));
            Assert.Equal("Account.Name", (string)field.Attribute("value"));
            Assert.Equal("3", (string)field.Attribute("sortKey"));
            Assert.Equal("descending", (string)field.Attribute("sortOrder"));
        }

        [Fact]
        public void EditListTagOffersOnOverflowOnlyForAFixedList()
        {
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$D$4";
            // Makes a fixed list over B2:D4, with its tag in B2, which the edit below then opens.
            RunBehindLicenceCheck(new AddFixedListCommand());
            Sheet.Cells[2, 2].Select();
            UiThread.Run(() =>
            {
                StandIn.OnDialog<SvfListTagEditForm>((form, n) =>
                {
                    // The first combo box sets extend and the second sets onOverflow: the latter
                    // is enabled for a fixed list and becomes disabled once extend is true.
                    var boxes = AllControls(form).OfType<ComboBox>().ToArray();
                    Assert.True(boxes[1].Enabled);
                    boxes[0].SelectedValue = "true";
                    Assert.False(boxes[1].Enabled);
                    AllControls(form).OfType<NumericUpDown>().Single().Value = 3;
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new EditItemCommand());
            });

            // With extend true, onOverflow is left out of the tag, and recordRows takes the
            // spinner's 3; the name is the one given when the list was made.
            var list = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("SVF_List_1", (string)list.Attribute("name"));
            Assert.Equal("true", (string)list.Attribute("extend"));
            Assert.Null(list.Attribute("onOverflow"));
            Assert.Equal("3", (string)list.Attribute("recordRows"));
        }

        [Fact]
        public void EditFormTagDropsUnknownAttributes()
        {
            // An empty linkSheet and a color attribute that the form does not edit.
            Sheet.Cells[1, 1].Value = "<Form linkSheet=\"\" color=\"red\"/>";
            Sheet.Cells[1, 1].Select();
            string[] sheets = null;
            UiThread.Run(() =>
            {
                StandIn.OnDialog<SvfFormTagEditForm>((form, n) =>
                {
                    var box = AllControls(form).OfType<ComboBox>().Single();
                    sheets = box.Items.Cast<LabelItem<string>>().Select(item => item.Value).ToArray();
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new EditItemCommand());
            });

            // The sheet list starts with an empty entry, and the rewritten formula keeps linkSheet
            // while dropping color.
            Assert.Equal("", sheets[0]);
            Assert.Equal("<Form linkSheet=\"\" />", (string)Sheet.Cells[1, 1].Formula);
        }

        [Fact]
        public void ValidationFormListsDuplicateNameAndFieldOutsideList()
        {
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$D$4";
            RunBehindLicenceCheck(new AddFixedListCommand());
            // B3 and C3 are both inside the list B2:D4 and share the name Amount, so the second
            // one, C3, is reported; F8 lies outside the list, and plain text in A9 is not a tag.
            Sheet.Cells[3, 2].Value = "<Field name=\"Amount\" type=\"number\" value=\"Opportunity.Amount\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[3, 3].Value = "<Field name=\"Amount\" type=\"number\" value=\"Opportunity.Amount\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[8, 6].Value = "<Field name=\"Title\" type=\"text\" value=\"Opportunity.Name\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[9, 1].Value = "plain text is not checked";

            string[] errors = null;
            UiThread.Run(() =>
            {
                // Errors are read while the form is still open, then the form is closed on the UI
                // thread that showed it.
                var form = ValidationForm.Instance;
                form.Show(addIn.ApplicationWindow, addIn.MessageBoxService, addIn.ActiveSheet);
                errors = form.Errors.ToArray();
                Assert.True(form.Visible);
                form.Close();
            });

            // Each error is prefixed by its cell's address, in the order C3 then F8.
            Assert.Equal(new[]
            {
                "C3: " + string.Format(Messages.VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE, "name", "Amount"),
                "F8: " + Messages.VALIDATION_ERROR_FIELD_NOT_IN_LIST,
            }, errors);
            // Validation reports in its own form, never through a message box.
            Assert.Empty(messages.Shown);
        }

        /// <summary>
        /// Logs the add-in's controller in at the stand-in through the SOAP login form.
        /// </summary>
        private void LogIn() => UiThread.Run(() => StandIn.LoginThroughForm(() => addIn.MainController.Login(null)));

        /// <summary>
        /// Clicks the ribbon button, which makes and runs its command.
        /// </summary>
        private void Click(string name) => ((OfficeStandIn.RibbonButtonObject)addIn.Ribbon.Tabs.SelectMany(t => t.Groups)
            .SelectMany(g => g.Items).Single(c => c.Name == name)).PerformClick();

        [Fact]
        public void ObjectPickerStoresTheChosenObject()
        {
            string[] listed = null;
            LogIn();
            UiThread.Run(() =>
            {
                StandIn.OnDialog<SObjectPickerForm>((form, n) =>
                {
                    var list = AllControls(form).OfType<ListView>().Single();
                    if (list.Items.Count == 0 && n < 100)
                    {
                        return true;
                    }
                    listed = list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
                    list.Items[0].Selected = true;
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new SelectObjectCommand());
            });

            Assert.Equal(new[] { "Account", "Contact", "User" }, listed);
            Assert.Equal("Account", addIn.ActiveSheet.GetSobjectName());
        }

        [Fact]
        public void FieldImportWritesChosenFieldsWithUniqueNamesDownAndAcross()
        {
            LogIn();
            // Drops what the login showed, so the final check sees only the messages from the
            // imports.
            messages.Shown.Clear();
            // Sets the object that the imports take their fields from, without going through the
            // picker.
            addIn.ActiveSheet.SetSobjectName("Account");

            // Down from B2 writes the two fields to B2 and B3; across from C5 writes them to C5
            // and D5.
            Import(2, 2, 1);
            Import(5, 3, 2);

            // The same two fields, down and then across; the second time under new names.
            var fields = new[] { Field(2, 2), Field(3, 2), Field(5, 3), Field(5, 4) };
            Assert.All(fields, f => Assert.StartsWith("Account.", f.Item3));
            Assert.All(fields, f => Assert.DoesNotContain("Account.Account.", f.Item3));
            // Both imports give the same value paths in the same order.
            Assert.Equal(new[] { fields[0].Item3, fields[1].Item3 }, new[] { fields[2].Item3, fields[3].Item3 });
            Assert.Equal(4, fields.Select(f => f.Item1).Distinct().Count());
            // The four names differ: for example, the name in C5 is the name in B2 followed by an
            // underscore and a suffix.
            Assert.StartsWith(fields[0].Item1 + "_", fields[2].Item1);
            // C6 stays empty, which shows that the second import went across and not down.
            Assert.Equal("", (string)Sheet.Cells[6, 3].Formula);
            Assert.Empty(messages.Shown);
        }

        /// <summary>
        /// Gives the tag's name, type and value as Item1, Item2 and Item3.
        /// </summary>
        private (string, string, string) Field(int row, int column)
        {
            var field = Tag(Sheet.Cells[row, column]);
            return ((string)field.Attribute("name"), (string)field.Attribute("type"), (string)field.Attribute("value"));
        }

        /// <summary>
        /// Checks both fields of the object in the grid and imports them from the cell, down (1)
        /// or across (2).
        /// </summary>
        private void Import(int row, int column, int outputStyle)
        {
            Sheet.Cells[row, column].Select();
            UiThread.Run(() =>
            {
                StandIn.OnDialog<FieldImportForm>((form, n) =>
                {
                    // fieldGridPanel is a private field of FieldSelectionForm, which the import
                    // form is, so it is fetched by reflection.
                    var grid = (FieldGridPanel)typeof(FieldSelectionForm).GetField("fieldGridPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    // The grid is filled once the object's describe has been read.
                    grid.SetCheckedIndices(0, 1);
                    // The checks are set again on each call until two items are checked, for up to
                    // 200 calls.
                    if (grid.GetCheckedItems().Length < 2 && n < 200)
                    {
                        return true;
                    }
                    form.OutputStyle = outputStyle;
                    // Reading the choice before OK leaves what OK writes as it was.
                    Assert.Equal(2, form.SelectedItems.Count);
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new SelectFieldsCommand());
            }, 120);
        }

        [Fact]
        public void LogoutEndsTheSessionAndSaysSoWhenNotLoggedIn()
        {
            var logout = new LogoutCommand { Controller = addIn.MainController, MessageBoxService = messages };
            // Before the login this shows the already-logged-out text; after it, the second call
            // logs out and shows the logout text.
            logout.Execute(null);
            LogIn();
            logout.Execute(null);

            Assert.False(addIn.MainController.Connected);
            Assert.Equal(Messages.DIALOG_TEXT_ALREADY_LOGOUT, messages.Shown.First());
            Assert.Equal(Messages.DIALOG_TEXT_LOGOUT, messages.Shown.Last());
        }

        [Fact]
        public void OptionsKeepsTheFormOnARefusedUrlAndSavesTheEdits()
        {
            UiThread.Run(() =>
            {
                StandIn.OnDialog<SettingForm>((form, n) =>
                {
                    var texts = AllControls(form).OfType<TextBox>().ToDictionary(t => t.Name);
                    // The stand-in's http admin page is refused at the first OK; cleared, the default is used.
                    texts["svfCloudTenantIdText"].Text = "tenant1";
                    // On the second call the URL box is cleared, so the default is used and OK
                    // closes the form.
                    if (n > 0) texts["svfCloudUrlText"].Text = "";
                    FindButton(form, DialogResult.OK).PerformClick();
                    // True only after the first OK, so the callback is called again for the form
                    // that stayed open.
                    return n == 0;
                });
                Click("optionsButton");
            });

            // Exactly one message: the refused admin page URL from the first OK.
            Assert.Equal(new[] { Messages.DIALOG_TEXT_ERR_ILLEGAL_ADMIN_PAGE_URL }, messages.Shown);
            // Reload reads the stored settings again, so the tenant is checked as it was saved and
            // not only as it is held in memory.
            SCRG.Properties.Settings.Default.Reload();
            Assert.Equal("tenant1", SCRG.Properties.Settings.Default.SVF_CLOUD_ADMIN_PAGE_TENANT_ID);
        }

        /// <summary>
        /// Help hands the support URL to the shell. Debian's Mono has none (Process.Start throws
        /// Win32Exception), so there the click ends in the add-in's error message.
        /// </summary>
        [Fact]
        public void HelpWithoutAShellHandlerShowsTheErrorMessage()
        {
            Click("helpButton");
            // The error is the only message shown.
            Assert.Equal(Messages.DIALOG_TEXT_SYSTEM_ERROR, messages.Shown.Single());
        }

        [Fact]
        public void VersionDialogShowsTheVersionAndOffersActivation()
        {
            string[] texts = null;
            UiThread.Run(() =>
            {
                StandIn.OnDialog<VersionDialog>((form, n) =>
                {
                    // Labels and only enabled buttons are read, so "Activate..." counts only when
                    // its button is enabled.
                    texts = AllControls(form).Where(c => c is Label || c.Enabled && c is Button).Select(c => c.Text).ToArray();
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                Click("versionButton");
            });

            // One label begins with the version of the add-in's assembly.
            Assert.Contains(texts, t => t.StartsWith(typeof(ThisAddIn).Assembly.GetName().Version.ToString()));
            Assert.Contains(Messages.DIALOG_TEXT_ACTIVATION_REQUIRED, texts);
            Assert.Contains("Activate...", texts);
        }

        [Fact]
        public void UpdateCheckGoesOnWhenNotNewerAndDownloadsWhenNewer()
        {
            // The add-in is as new as the stand-in's version text.
            Assert.False(addIn.Updater.TryUpdate(null));

            // A fresh temporary folder for the download, deleted at the end.
            var work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
            ApplicationUpdater Older() => new ApplicationUpdater { MessageBoxService = messages, Version = new Version(0, 9), WorkDirectory = work };
            var older = Older();
            var asked = false;
            UiThread.Run(() =>
            {
                StandIn.OnDialog<UpdateConfirmForm>((form, n) =>
                {
                    // The confirm form shows a text that starts with Excel.
                    asked = AllControls(form).Any(c => c.Text.StartsWith("Excel"));
                    FindButton(form, DialogResult.No).PerformClick();
                    return false;
                });
                // Declining with No makes TryUpdate return false and leaves Updated false.
                Assert.False(older.TryUpdate(null));
            });
            Assert.True(asked);
            Assert.False(older.Updated);

            // "Update" downloads the stand-in's file; its installer cannot run under Mono.
            UiThread.Run(() =>
            {
                StandIn.OnDialog<UpdateConfirmForm>((form, n) =>
                {
                    FindButton(form, DialogResult.Yes).PerformClick();
                    return false;
                });
                Assert.False(Older().TryUpdate(null));
            });
            // The download lands under the work folder in Update, then a folder named for the
            // version, under the installer's file name.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(work, "Update", "1.0.0.0", "SVF_Cloud_Excel_Designer_Setup.exe")));
            // The install-failure text is a non-public resource of the assembly that defines
            // UpdateConfirmForm's base type, so it is read by reflection and compared with the
            // message shown.
            var installFailed = (string)typeof(UpdateConfirmForm).BaseType.Assembly.GetType("SVFCloud.Windows.Forms.Properties.Resources")
                .GetProperty("DIALOG_TEXT_ERR_INSTALL_FAIL", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Equal(new[] { installFailed }, messages.Shown);
            // Removes the temporary folder with the downloaded file.
            System.IO.Directory.Delete(work, true);
        }
    }
}
