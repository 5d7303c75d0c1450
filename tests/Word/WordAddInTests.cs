/*
 * Drives the Word add-in the way Word drives it. Each test creates a Word application with one new
 * document and starts ThisAddIn through Initialize, CreateRibbonObjects and FinishInitialization,
 * using a service container. A RecordingMessageBox is swapped in so message texts can be asserted.
 * Commands are either clicked on the ribbon, which goes through the licence check, or run by
 * RunBehindLicenceCheck, which sets each command's services and calls its non-public steps by
 * reflection. Tests that need Salesforce or the update server wrap themselves in a StandIn and a
 * fresh MainController, and tests that show forms run on UiThread and answer dialogs from
 * StandIn.OnDialog timers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using SVFCloud.Word;
using SVFCloud.Word.App;
using SVFCloud.Word.App.Commands;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.Models.Word;
using SVFCloud.Word.Update;
using SVFCloud.Word.Windows.Forms;
using FieldGridPanel = SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel;
using SVFCloud.Word.Windows.Forms.Update;
using Tests.Server;
using Tests.WinForms;
using Xunit;
using Messages = SVFCloud.Word.Resources.Messages;
using WordApplication = Microsoft.Office.Interop.Word.Application;

namespace Tests.Word
{
    /// <summary>
    /// The Word add-in started as Word starts it, on a stand-in document. The commands are made as
    /// the ribbon makes them and run from the step after the licence check (DoExecute,
    /// AfterExecute); the check itself is never passed over.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public class WordAddInTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so no document or field carries over between
        /// tests.
        /// </summary>
        private readonly WordApplication app = new WordApplication();
        private readonly ThisAddIn addIn;
        private readonly MainRibbon ribbon;
        private readonly RecordingMessageBox messages = new RecordingMessageBox();

        /// <summary>
        /// Startup runs Initialize, CreateRibbonObjects and FinishInitialization in that order. The
        /// recording message box is set only afterwards, on both the add-in and its MainController,
        /// because the controller keeps its own MessageBoxService.
        /// </summary>
        public WordAddInTests()
        {
            // With one document open, ActiveDocumentContent is not null and the item buttons start
            // enabled.
            app.Documents.Add();
            var services = new ServiceContainer();
            services.AddService(typeof(WordApplication), app);
            // A NativeWindow serves as the IWin32Window service.
            services.AddService(typeof(IWin32Window), new NativeWindow());
            addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), services);
            addIn.Initialize();
            ribbon = (MainRibbon)addIn.CreateRibbonObjects().Single();
            addIn.FinishInitialization();
            addIn.MessageBoxService = messages;
            addIn.MainController.MessageBoxService = addIn.MessageBoxService;
        }

        /// <summary>The add-in's settings (an internal class).</summary>
        private static ApplicationSettingsBase WordSettings =>
            (ApplicationSettingsBase)typeof(ThisAddIn).Assembly.GetType("SVFCloud.Word.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// Clicks a ribbon button by name through the same handler a user click reaches, licence
        /// check included.
        /// </summary>
        private void Click(string name) => ((OfficeStandIn.RibbonButtonObject)Control(name)).PerformClick();

        /// <summary>A controller made as ThisAddIn makes it, with the recording message box.</summary>
        private MainController NewController()
        {
            // This controller is separate from the add-in's own; BeginInit and EndInit finish its
            // setup, and the tests' using blocks dispose it.
            var controller = new MainController { MessageBoxService = addIn.MessageBoxService };
            controller.BeginInit();
            controller.EndInit();
            return controller;
        }

        public void Dispose()
        {
            // Shuts the add-in down and then disposes it; the test that starts a second add-in
            // does the same for that one.
            addIn.OnShutdown();
            addIn.Dispose();
        }

        /// <summary>
        /// The getter runs on every use, so it always reads the add-in's current
        /// ActiveDocumentContent.
        /// </summary>
        private DocumentContent Content => addIn.ActiveDocumentContent;

        private RibbonControl Control(string name)
        {
            // Collects group items and then, one level down, the items of each menu; menus nested
            // deeper are not searched.
            var controls = ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).ToList();
            // The inner ToList is needed: without it AddRange would enumerate the same list it is
            // adding to, and List throws when changed during enumeration.
            controls.AddRange(controls.OfType<RibbonMenu>().SelectMany(m => m.Items).ToList());
            // Single throws when no control has the name or more than one does.
            return controls.Single(c => c.Name == name);
        }

        /// <summary>
        /// Injects the services as MainRibbon.Execute does, then runs what follows the licence
        /// check. A cancel ends the command as AbstractCommand.Execute ends it.
        /// </summary>
        private bool RunBehindLicenceCheck(AbstractCommand<DocumentContent> command, MainController controller = null)
        {
            // Each service is set only when the command implements the matching interface, as
            // MainRibbon.Execute does; the controller defaults to the add-in's own.
            if (command is IMessageBoxCommand mbcommand) mbcommand.MessageBoxService = addIn.MessageBoxService;
            if (command is IControllerCommand ccommand) ccommand.Controller = controller ?? addIn.MainController;
            if (command is IProductActivationServiceCommand pacommand) pacommand.ProductActivator = addIn.ProductActivator;
            if (command is IApplicationUpdaterCommand aucommand) aucommand.Updater = addIn.Updater;
            if (command is IOwnerCommand ocommand) ocommand.Owner = addIn.ActiveWindow;
            // Read once, so both steps receive the same DocumentContent.
            var content = Content;
            try
            {
                // DoExecute and then AfterExecute: non-public instance methods reached by
                // reflection.
                foreach (var step in new[] { "DoExecute", "AfterExecute" })
                    command.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, new object[] { content });
                return true;
            }
            catch (TargetInvocationException e) when (e.InnerException is OperationCanceledException)
            {
                // Invoke wraps exceptions in TargetInvocationException. A cancel becomes a false
                // result, while any other exception still fails the test.
                return false;
            }
        }

        /// <summary>
        /// Trimmed codes of the main text story's fields only, in document order.
        /// </summary>
        private List<string> Codes() =>
            app.ActiveDocument.StoryRanges[WdStoryType.wdMainTextStory].Fields.Cast<Field>().Select(f => f.Code.Text.Trim()).ToList();

        /// <summary>
        /// Inserts a merge field at the selection and moves the caret past it, so consecutive calls
        /// place fields one after another.
        /// </summary>
        private Field AddField(string code)
        {
            var selection = Content.Selection;
            var field = selection.Fields.Add(selection.Range, WdFieldType.wdFieldMergeField, code, false);
            // One past the end of the field's result puts the caret after the field instead of
            // inside its result.
            var end = field.Result.End + 1;
            selection.SetRange(end, end);
            return field;
        }

        /// <summary>
        /// One position past the start of the code puts a collapsed selection inside the field,
        /// which is where the edit and convert commands look for a field.
        /// </summary>
        private void CaretInto(Field field) => Content.Selection.SetRange(field.Code.Start + 1, field.Code.Start + 1);

        private SvfItemField Parse(Field field) => new SvfItemFieldParser().Parse(field);

        [Fact]
        public void StartCreatesRibbonAndEnablesItemButtonsOnlyWithADocument()
        {
            Assert.Equal("Microsoft.Word.Document", ribbon.RibbonType);
            Assert.True(Control("addTextButton").Enabled);
            Assert.True(Control("addBarcodeMenu").Enabled);
            Assert.True(Control("errorCheckButton").Enabled);
            // Salesforce stays off until an activation allows it.
            Assert.False(Control("loginButton").Enabled);
            Assert.False(Control("selectFieldButton").Enabled);

            // Word started without a document: the item buttons are off until one opens.
            addIn.OnShutdown();
            addIn.Dispose();
            // A Word application with no document, so ActiveDocumentContent is null at startup.
            var empty = new WordApplication();
            var services = new ServiceContainer();
            services.AddService(typeof(WordApplication), empty);
            services.AddService(typeof(IWin32Window), new NativeWindow());
            var second = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), services);
            second.Initialize();
            var ribbon2 = (MainRibbon)second.CreateRibbonObjects().Single();
            second.FinishInitialization();
            // Looks only at group items, which is enough for the buttons checked here.
            RibbonControl Control2(string name) => ribbon2.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).Single(c => c.Name == name);
            Assert.Null(second.ActiveDocumentContent);
            Assert.False(Control2("addTextButton").Enabled);
            Assert.False(Control2("editItemButton").Enabled);
            // Options works without a document.
            Assert.True(Control2("optionsButton").Enabled);

            // Opening a document turns the item buttons on, and closing it turns them off again,
            // with no call on the add-in, so the add-in picks up these changes on its own.
            var document = empty.Documents.Add();
            Assert.True(Control2("addListButton").Enabled);
            document.Close();
            Assert.False(Control2("addListButton").Enabled);
            second.OnShutdown();
            second.Dispose();
        }

        /// <summary>
        /// A click runs the command as the ribbon does; the update check finds nothing, and
        /// the licence check asks for the activation. Cancelling it cancels the command.
        /// </summary>
        [Fact]
        public void ClickedItemButtonStopsAtTheLicenceCheck()
        {
            var asked = false;
            UiThread.Run(() =>
            {
                // The watcher is registered before the click because the activation dialog is
                // modal; the timer ticks inside its message loop, and the first tick that finds
                // the form cancels it.
                StandIn.OnDialog<ProductActivationForm>((form, n) =>
                {
                    asked = true;
                    ((Button)form.Controls.Find("cancelButton", true).Single()).PerformClick();
                    return false;
                });
                ((OfficeStandIn.RibbonButtonObject)Control("addTextButton")).PerformClick();
            });
            Assert.True(asked);
            // Nothing was inserted, and the product stays unactivated.
            Assert.Empty(Codes());
            Assert.False(addIn.ProductActivator.ProductActivated);
        }

        /// <summary>
        /// Log in behind the licence check, against the stand-in: the SOAP form logs in and the login
        /// message names the user; asked again, it says so. The logout then ends the session
        /// there and says so.
        /// </summary>
        [Fact]
        public void LoginThroughTheSoapFormThenLogout()
        {
            // StandIn points the settings, proxy and blacklist value at a local server for this
            // block and restores them on dispose; the controller, declared second, is disposed
            // first.
            using (new StandIn(WordSettings, "word"))
            using (var controller = NewController())
            {
                // Login runs on the UI thread so that the SOAP form can show there and be filled
                // by the timer.
                UiThread.Run(() => StandIn.LoginThroughForm(() => controller.Login(null, true)));
                Assert.True(controller.Connected);
                // The success message is so far the only message, and it names the user.
                Assert.Contains("user@example.com", messages.Shown.Single());
                // While connected, a second login shows the already-logged-in text instead of the
                // form.
                controller.Login(null, true);
                Assert.Equal(Messages.DIALOG_TEXT_ALREADY_LOGIN, messages.Shown.Last());

                // Run directly with Execute(null), so the controller and message box are set by
                // hand.
                new LogoutCommand { Controller = controller, MessageBoxService = addIn.MessageBoxService }.Execute(null);
                Assert.False(controller.Connected);
                Assert.Equal(Messages.DIALOG_TEXT_LOGOUT, messages.Shown.Last());
            }
        }

        [Fact]
        public void LogoutWithoutLoginSaysSo()
        {
            // A ribbon click on logout with no session shows only the already-logged-out message.
            Click("logoutButton");
            Assert.Equal(Messages.DIALOG_TEXT_ALREADY_LOGOUT, messages.Shown.Single());
        }

        /// <summary>Select object behind the licence check, logged in at the stand-in: the picked object is stored on the document.</summary>
        [Fact]
        public void SelectObjectStoresThePickedObject()
        {
            using (new StandIn(WordSettings, "word"))
            using (var controller = NewController())
            {
                List<string> listed = null;
                UiThread.Run(() =>
                {
                    // Logs in through the same form-filling path, this time without the second
                    // argument.
                    StandIn.LoginThroughForm(() => controller.Login(null));
                    StandIn.OnDialog<SObjectPickerForm>((form, n) =>
                    {
                        var list = (ListBox)form.Controls.Find("sobjectList", true).Single();
                        // While the list is still empty the step returns true to poll again. After
                        // 40 ticks, about 2 s at 50 ms, it reads whatever is there.
                        if (list.Items.Count == 0 && n < 40)
                            return true;
                        listed = list.Items.Cast<SObjectListItem>().Select(i => i.Name).ToList();
                        // If Contact is not listed, IndexOf gives -1, which clears the ListBox
                        // selection.
                        list.SelectedIndex = listed.IndexOf("Contact");
                        ((Button)form.AcceptButton).PerformClick();
                        return false;
                    });
                    // The picker watcher is registered before the command runs, so it finds the
                    // form the command opens.
                    Assert.True(RunBehindLicenceCheck(new SelectObjectCommand(), controller));
                });
                // The list included Account, and the document now holds the picked Contact.
                Assert.Contains("Account", listed);
                Assert.Equal("Contact", Content.GetSobjectName());
            }
        }

        /// <summary>Options opens the settings form on the add-in's settings, and OK saves them.</summary>
        [Fact]
        public void OptionsSaveTheSettings()
        {
            // The settings are reset in finally, so the saved tenant id cannot leak into later
            // tests even when an assertion fails.
            try
            {
                UiThread.Run(() =>
                {
                    StandIn.OnDialog<SettingForm>((form, n) =>
                    {
                        form.Controls.Find("svfCloudTenantIdText", true).Single().Text = "tenant1";
                        ((Button)form.AcceptButton).PerformClick();
                        return false;
                    });
                    Click("optionsButton");
                });
                // Reload reads back what OK stored, showing the value was saved and not only held
                // in memory.
                WordSettings.Reload();
                Assert.Equal("tenant1", WordSettings["SVF_CLOUD_ADMIN_PAGE_TENANT_ID"]);
            }
            finally
            {
                WordSettings.Reset();
            }
        }

        /// <summary>
        /// Help hands the support URL to the shell. Debian's Mono has none (Process.Start
        /// throws Win32Exception), so there the click ends in the add-in's error message.
        /// </summary>
        [Fact]
        public void HelpWithoutAShellHandlerShowsTheErrorMessage()
        {
            Click("helpButton");
            // The system-error text is the one and only message.
            Assert.Equal(Messages.DIALOG_TEXT_SYSTEM_ERROR, messages.Shown.Single());
        }

        [Fact]
        public void VersionShowsTheVersionAndTheLicenceState()
        {
            var labels = new List<string>();
            UiThread.Run(() =>
            {
                StandIn.OnDialog<VersionDialog>((form, n) =>
                {
                    // Reads both labels' text, in the order named.
                    labels.AddRange(new[] { "versionLabel", "activationLabel" }.Select(name => form.Controls.Find(name, true).Single().Text));
                    ((Button)form.AcceptButton).PerformClick();
                    return false;
                });
                Click("versionButton");
            });
            // The version label carries the assembly version. The activation label says activation
            // is required, since nothing activated the product in this test.
            Assert.Equal(new[] { "Version " + typeof(ThisAddIn).Assembly.GetName().Version, Messages.DIALOG_TEXT_ACTIVATION_REQUIRED }, labels);
        }

        /// <summary>The update check reads the stand-in's version; only an older add-in asks to update.</summary>
        [Fact]
        public void UpdateCheckAsksOnlyWhenTheStandInHasANewerVersion()
        {
            using (new StandIn(WordSettings, "word"))
            {
                var asked = 0;
                UiThread.Run(() =>
                {
                    StandIn.OnDialog<UpdateConfirmForm>((form, n) =>
                    {
                        asked++;
                        // Setting DialogResult closes the modal form with Cancel, declining the
                        // update.
                        form.DialogResult = DialogResult.Cancel;
                        return false;
                    });
                    // The add-in's own updater, at its real version, finds nothing newer and shows
                    // no form.
                    Assert.False(addIn.Updater.TryUpdate(null));
                    Assert.Equal(0, asked);
                    // An updater set to version 0.9 finds the server's version newer and asks; the
                    // Cancel above makes TryUpdate return false.
                    Assert.False(new ApplicationUpdater { MessageBoxService = addIn.MessageBoxService, Version = new Version(0, 9) }.TryUpdate(null));
                });
                // One form across both checks: the one from the 0.9 updater.
                Assert.Equal(1, asked);
            }
        }

        [Fact]
        public void AddTextAtCaretThenConvertKeepsNameAndRefusesListField()
        {
            // The first text field gets the base name Text and an empty value.
            Assert.True(RunBehindLicenceCheck(new AddTextCommand()));
            Assert.Equal(new[] { "MERGEFIELD \"SVF:TEXT:Text value=''\"" }, Codes());

            var field = app.ActiveDocument.StoryRanges[WdStoryType.wdMainTextStory].Fields.Cast<Field>().Single();
            CaretInto(field);
            // With the caret in the text field, Add number converts that field in place: the name
            // is kept and the format takes its default of 0.
            Assert.True(RunBehindLicenceCheck(new AddNumberCommand()));
            var number = Assert.IsType<SvfNumberField>(Parse(field));
            Assert.Equal("Text", number.Name);
            Assert.Equal("0", number.Format);

            // A second text field gets a unique name.
            Content.Selection.SetRange(0, 0);
            // At the document start the caret is outside every field, so a new field is inserted;
            // Text is taken, so it becomes Text_001.
            Assert.True(RunBehindLicenceCheck(new AddTextCommand()));
            Assert.Contains("MERGEFIELD \"SVF:TEXT:Text_001 value=''\"", Codes());

            var list = AddField("\"SVF:LIST_START:List\"");
            CaretInto(list);
            // Converting a list-start field is refused. The command is cancelled, so false comes
            // back, the refusal message is the only one shown, and the field stays a list start.
            Assert.False(RunBehindLicenceCheck(new AddTextCommand()));
            Assert.Equal(new[] { Messages.DIALOG_TEXT_EDIT_ITEM_NOT_CONVERT }, messages.Shown);
            Assert.IsType<SvfListStartField>(Parse(list));
        }

        [Fact]
        public void AddListInsertsListStart()
        {
            // LIST_START is written without quotes and without attributes.
            Assert.True(RunBehindLicenceCheck(new AddListCommand()));
            Assert.Equal(new[] { "MERGEFIELD SVF:LIST_START:List" }, Codes());
        }

        [Fact]
        public void BarcodeButtonTagGivesSymbol()
        {
            // Each barcode button carries its symbol in Tag, and the test hands that Tag to the
            // command's Symbol.
            var button = (RibbonButton)Control("addBarcodeEan13Button");
            Assert.Equal("ean13", button.Tag);
            Assert.Equal("qr_model2", Control("addBarcodQrButton").Tag);
            Assert.True(RunBehindLicenceCheck(new AddBarcodeCommand { Symbol = (string)button.Tag }));
            var barcode = Assert.IsType<SvfBarcodeField>(Parse(app.ActiveDocument.StoryRanges[WdStoryType.wdMainTextStory].Fields.Cast<Field>().Single()));
            Assert.Equal("ean13", barcode.Symbol);
            // A new barcode gets a width of 50mm.
            Assert.Equal("50mm", barcode.Width);
        }

        [Fact]
        public void FieldParsersReadGoodCodesAndRefuseBadOnes()
        {
            // The order of attributes in the code does not matter: format comes before value here.
            var good = AddField("\"SVF:DATE:Due format='yyyy-MM-dd' value='Account.Due__c'\"");
            var svf = new SvfFieldParser().Parse(good);
            Assert.Equal("DATE", svf.Type);
            Assert.Equal("Due", svf.Name);
            Assert.Equal("Account.Due__c", svf.Props["value"]);
            var date = Assert.IsType<SvfDateField>(Parse(good));
            Assert.Equal("yyyy-MM-dd", date.Format);
            // Quotes inside a value are doubled.
            Assert.Equal("it's", new SvfFieldParser().Parse(AddField("\"SVF:TEXT:T value='it''s'\"")).Props["value"]);
            // A value without quotes ends at the next space.
            var plain = new SvfFieldParser().Parse(AddField("\"SVF:DATE:Due format=yyyy value=Account.Due__c\""));
            Assert.Equal("yyyy", plain.Props["format"]);
            Assert.Equal("Account.Due__c", plain.Props["value"]);

            // Codes not starting with SVF, and codes without a type separator, give null from both
            // parsers; an unknown type gives null from the item parser.
            Assert.Null(new SvfFieldParser().Parse(AddField("\"OTHER:TEXT:Name\"")));
            Assert.Null(new SvfFieldParser().Parse(AddField("\"SVF:NoSeparator\"")));
            Assert.Null(Parse(AddField("\"SVF:UNKNOWN:Name\"")));
            // An unknown format falls back to the default.
            Assert.Equal("0", Assert.IsType<SvfNumberField>(Parse(AddField("\"SVF:NUMBER:N format='x'\""))).Format);

            // A field nested in another field's code makes the item parser throw instead of
            // returning null.
            var outer = AddField("\"SVF:TEXT:Outer\"");
            var selection = Content.Selection;
            // The caret sits at the end of the outer code, so the next field lands inside it.
            selection.SetRange(outer.Code.End, outer.Code.End);
            selection.Fields.Add(selection.Range, WdFieldType.wdFieldMergeField, "Inner", false);
            Assert.Throws<WordFieldParseException>(() => Parse(outer));
        }

        [Fact]
        public void FieldNamesAreConvertedClippedAndUnique()
        {
            // Spaces become underscores, and a leading digit is replaced, so 1st becomes fst.
            Assert.Equal("Account_Name", SvfFieldNameConverter.Convert("Account Name"));
            Assert.Equal("fst", SvfFieldNameConverter.Convert("1st"));
            // When clipping to 30, 40 ASCII letters keep 30, but 20 あ keep only 10, so each あ
            // counts as 3 toward the limit.
            Assert.Equal(30, SvfFieldNameConverter.Clip(new string('a', 40), 30).Length);
            Assert.Equal(10, SvfFieldNameConverter.Clip(new string('あ', 20), 30).Length);

            // The collector holds the names already in use, and GetUniqueName appends _001 when
            // the base name is taken.
            var names = new SvfItemFieldNameCollector();
            names.Add(SvfTextField.Create());
            Assert.Equal("Text_001", names.GetUniqueName("Text"));
            names.Add(new SvfTextField { Name = new string('b', 30) });
            // A 40-letter name clips to the 30 b's already in use. The suffix still fits the limit
            // because the base is cut to 26 letters: 26 + 4 = 30.
            Assert.Equal(new string('b', 26) + "_001", names.GetUniqueName(new string('b', 40)));
        }

        [Fact]
        public void DocumentContentKeepsOneSobjectName()
        {
            Assert.Null(Content.GetSobjectName());
            Content.SetSobjectName("Account");
            // A second SetSobjectName replaces the first name.
            Content.SetSobjectName("Opportunity");
            Assert.Equal("Opportunity", addIn.ActiveDocumentContent.GetSobjectName());
            // A fresh document has a collapsed selection and no protection.
            Assert.True(Content.IsSelectionCollapse());
            Assert.False(Content.IsDocumentProtected());
        }

        /// <summary>
        /// Select fields behind the licence check, logged in at the stand-in: two fields checked in the form's
        /// grid are inserted at the caret as value fields of their types, under names unique in
        /// the document.
        /// </summary>
        [Fact]
        public void CheckedFieldsAreInsertedAtTheCaret()
        {
            using (new StandIn(WordSettings, "word"))
            using (var controller = NewController())
            {
                // Account_Name is already in use, so the inserted Name field has to become
                // Account_Name_001.
                AddField("\"SVF:TEXT:Account_Name value=''\"");
                // The sobject name decides which object's fields the selection form lists.
                Content.SetSobjectName("Account");
                List<string> listed = null;
                // Runs with a 120-second limit instead of the default 60, covering the login and
                // the field load.
                UiThread.Run(() =>
                {
                    StandIn.LoginThroughForm(() => controller.Login(null));
                    StandIn.OnDialog<FieldSelectionForm>((form, n) =>
                    {
                        var grid = (FieldGridPanel)form.Controls.Find("fieldGridPanel", true).Single();
                        // Polls for up to 100 ticks, about 5 s, until the grid has items.
                        if (grid.GetItemCount() == 0 && n < 100)
                            return true;
                        listed = grid.Items.Select(i => i.Value).ToList();
                        // IndexOf maps the API names to grid positions before checking them.
                        grid.SetCheckedIndices(listed.IndexOf("Name"), listed.IndexOf("AnnualRevenue"));
                        // Reading the choice leaves it as it was.
                        Assert.Equal(new[] { "Account.AnnualRevenue", "Account.Name" }, form.SelectedItems.Select(i => i.Value).OrderBy(v => v));
                        ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                        return false;
                    });
                    Assert.True(RunBehindLicenceCheck(new SelectFieldsCommand(), controller));
                }, 120);

                // A lookup is offered in the tree, not as a field.
                Assert.DoesNotContain("OwnerId", listed);
                // The fields follow the existing one, in the order shown. The API name
                // AnnualRevenue becomes Annual_Revenue, and the number field gets format 0.
                Assert.Equal(new[]
                {
                    "MERGEFIELD \"SVF:TEXT:Account_Name value=''\"",
                    "MERGEFIELD \"SVF:TEXT:Account_Name_001 value='Account.Name'\"",
                    "MERGEFIELD \"SVF:NUMBER:Annual_Revenue value='Account.AnnualRevenue' format='0'\"",
                }, Codes());
                // Screen updating must be on again once the command ends.
                Assert.True(app.ScreenUpdating);
            }
        }

        [Fact]
        public void EditFormChangesNameAndFormatAndRefusesATakenName()
        {
            var text = AddField("\"SVF:TEXT:Text value=''\"");
            var number = AddField("\"SVF:NUMBER:Amount format='0' value='Account.Amount'\"");
            UiThread.Run(() =>
            {
                CaretInto(text);
                // Each Drive watcher is registered just before its command, so the form it finds
                // is the one that command opens.
                Drive<TextBox>("nameTextBox", box => box.Text = "Customer");
                Assert.True(RunBehindLicenceCheck(new EditItemCommand()));

                CaretInto(number);
                // The expected codes below show that index 2 of the format list is #,##0.
                Drive<ComboBox>("formatComboBox", box => box.SelectedIndex = 2);
                Assert.True(RunBehindLicenceCheck(new EditItemCommand()));

                // A taken name is refused and keeps the form open; Cancel then leaves the field.
                CaretInto(number);
                // Customer now belongs to the text field, so OK is refused with a message and the
                // form stays open. The next tick then clicks Cancel, and the command still ends
                // normally.
                Drive<TextBox>("nameTextBox", box => box.Text = "Customer", thenCancel: true);
                Assert.True(RunBehindLicenceCheck(new EditItemCommand()));
            });
            // Only the first two edits changed the document.
            Assert.Equal(new[] { "MERGEFIELD \"SVF:TEXT:Customer value=''\"", "MERGEFIELD \"SVF:NUMBER:Amount format='#,##0' value='Account.Amount'\"" }, Codes());
            // The one message is the not-unique error naming Customer.
            Assert.Equal(new[] { string.Format(Messages.VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE, Messages.LABEL_SUFFIX_NAME, "Customer") }, messages.Shown);
        }

        /// <summary>
        /// Once the edit form opens: sets one of its controls, clicks OK, and with
        /// <paramref name="thenCancel"/> clicks Cancel after that.
        /// </summary>
        private static void Drive<T>(string name, Action<T> edit, bool thenCancel = false) where T : Control
        {
            // n counts the ticks that found the form. Tick 0 sets the control and clicks OK, and
            // returning thenCancel keeps polling only when a Cancel must follow a refused OK.
            StandIn.OnDialog<SVFCloud.Word.Windows.Forms.SvfFields.SvfItemFieldEditForm>((form, n) =>
            {
                Button Button(string b) => (Button)form.Controls.Find(b, true).Single();
                if (n == 0)
                {
                    edit((T)form.Controls.Find(name, true).Single());
                    Button("okButton").PerformClick();
                    return thenCancel;
                }
                Button("cancelButton").PerformClick();
                return false;
            });
        }

        [Fact]
        public void ValidDocumentPassesAndABadAttributeIsListed()
        {
            AddField("\"SVF:TEXT:Name value='Account.Name'\"");
            // Validate returns message strings; an empty result means the document passes.
            Assert.Empty(ValidationForm.Validate(Content, CultureInfo.InvariantCulture));

            AddField("\"SVF:TEXT:Title value='Name' colour='red'\"");
            // The unknown colour attribute gives exactly one message.
            var error = Assert.Single(ValidationForm.Validate(Content, CultureInfo.InvariantCulture));
            Assert.Contains("colour", error);

            // The check as the command runs it: the shared modeless form lists the error.
            UiThread.Run(() =>
            {
                // Instance is one shared modeless form: Show leaves it visible, and after Close it
                // reports not visible.
                ValidationForm.Instance.Show(addIn.ApplicationWindow, addIn.MessageBoxService, Content, CultureInfo.InvariantCulture);
                Assert.True(ValidationForm.Instance.Visible);
                // The form lists the same text that the static Validate returned.
                Assert.Equal(error, ((ListBox)ValidationForm.Instance.Controls.Find("errorList", true).Single()).Items.Cast<string>().Single());
                ValidationForm.Instance.Close();
                Assert.False(ValidationForm.Instance.Visible);
            });
        }
    }
}
