using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using SVFCloud.Excel;
using SVFCloud.Excel.App.Commands;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.Excel.Windows.Forms.Fields;
using SVFCloud.Excel.Windows.Forms.SvfItemEdit;
using SVFCloud.UI;
using DraveNix.Utilities.ComponentModel;
using SVFCloud.Web.Salesforce.Filters.Providers;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login;
using Tests.Web;
using Tests.WinForms;
using Xunit;
using ExcelApplication = Microsoft.Office.Interop.Excel.Application;
using Messages = SVFCloud.Excel.Resources.Messages;

namespace Tests.Excel
{
    /// <summary>
    /// The Excel forms, opened by the commands as the ribbon makes them, from the step after the
    /// licence check (DoExecute, AfterExecute), on a stand-in workbook. A timer on the UI thread
    /// plays the user in the dialog the command shows.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public class FormsTests : IDisposable
    {
        private readonly ExcelApplication app = new ExcelApplication();
        private readonly ThisAddIn addIn;
        private readonly RecordingMessageBox messages = new RecordingMessageBox();

        public FormsTests()
        {
            app.Workbooks.Add();
            var services = new ServiceContainer();
            services.AddService(typeof(ExcelApplication), app);
            services.AddService(typeof(IWin32Window), new NativeWindow());
            addIn = new ThisAddIn(new Microsoft.Office.Tools.Excel.ApplicationFactory(), services);
            addIn.Initialize();
            addIn.CreateRibbonObjects();
            addIn.FinishInitialization();
            addIn.MessageBoxService = messages;
        }

        public void Dispose()
        {
            ExcelApplication.InputBoxHandler = null;
            addIn.OnShutdown();
            addIn.Dispose();
        }

        private Worksheet Sheet => addIn.ActiveSheet.Worksheet;

        private static XElement Tag(Range cell) => CellTag.CreateCell((string)cell.Formula).Elements().Single();

        /// <summary>
        /// Injects the services as MainRibbon.Execute does, then runs what follows the licence check.
        /// </summary>
        private void RunBehindLicenceCheck(AbstractCommand<Spreadsheet> command)
        {
            if (command is IMessageBoxCommand mbcommand) mbcommand.MessageBoxService = addIn.MessageBoxService;
            if (command is IControllerCommand ccommand) ccommand.Controller = addIn.MainController;
            if (command is IOwnerCommand ocommand) ocommand.Owner = addIn.ActiveWindow;
            var sheet = addIn.ActiveSheet;
            foreach (var step in new[] { "DoExecute", "AfterExecute" })
            {
                try
                {
                    command.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, new object[] { sheet });
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }

        /// <summary>
        /// Calls <paramref name="step"/> every 50 ms with the shown dialog of type T, until it
        /// returns false; gives up after 20 s.
        /// </summary>
        private static void WhenShown<T>(Func<T, int, bool> step) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            var n = 0;
            var ticks = 0;
            timer.Tick += (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (++ticks > 400 || (form != null && !step(form, n++)))
                {
                    timer.Stop();
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        private static Button FindButton(Form form, DialogResult result) =>
            AllControls(form).OfType<Button>().First(b => b.DialogResult == result);

        [Fact]
        public void X6_ExtendListOptionNoKeepsAPlainRange()
        {
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$C$3";
            UiThread.Run(() =>
            {
                WhenShown<ExtendListOptionForm>((form, n) =>
                {
                    Assert.False(form.UseTopRowHeader);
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
        public void X10_EditFieldNameWritesTheTagAndRefusesAnEmptyName()
        {
            Sheet.Cells[2, 2].Value = "<Field name=\"Old\" type=\"text\" value=\"Account.Name\" sortKey=\"3\" sortOrder=\"descending\"/>";
            Sheet.Cells[2, 2].Select();
            var refused = false;
            UiThread.Run(() =>
            {
                WhenShown<SvfTextFieldEditForm>((form, n) =>
                {
                    var name = AllControls(form).OfType<TextBox>().First();
                    Assert.Equal("Old", name.Text);
                    name.Text = "";
                    FindButton(form, DialogResult.OK).PerformClick();
                    refused = form.Visible && form.DialogResult == DialogResult.None;
                    name.Text = "Title";
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new EditItemCommand());
            });

            Assert.True(refused);
            var field = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("Title", (string)field.Attribute("name"));
            Assert.Equal("text", (string)field.Attribute("type"));
            Assert.Equal("Account.Name", (string)field.Attribute("value"));
            Assert.Equal("3", (string)field.Attribute("sortKey"));
            Assert.Equal("descending", (string)field.Attribute("sortOrder"));
        }

        [Fact]
        public void X10_EditListTagOffersOnOverflowOnlyForAFixedList()
        {
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$D$4";
            RunBehindLicenceCheck(new AddFixedListCommand());
            Sheet.Cells[2, 2].Select();
            UiThread.Run(() =>
            {
                WhenShown<SvfListTagEditForm>((form, n) =>
                {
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

            var list = Tag(Sheet.Cells[2, 2]);
            Assert.Equal("SVF_List_1", (string)list.Attribute("name"));
            Assert.Equal("true", (string)list.Attribute("extend"));
            Assert.Null(list.Attribute("onOverflow"));
            Assert.Equal("3", (string)list.Attribute("recordRows"));
        }

        [Fact]
        public void X10_EditFormTagDropsUnknownAttributes()
        {
            Sheet.Cells[1, 1].Value = "<Form linkSheet=\"\" color=\"red\"/>";
            Sheet.Cells[1, 1].Select();
            string[] sheets = null;
            UiThread.Run(() =>
            {
                WhenShown<SvfFormTagEditForm>((form, n) =>
                {
                    var box = AllControls(form).OfType<ComboBox>().Single();
                    sheets = box.Items.Cast<LabelItem<string>>().Select(item => item.Value).ToArray();
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new EditItemCommand());
            });

            Assert.Equal("", sheets[0]);
            Assert.Equal("<Form linkSheet=\"\" />", (string)Sheet.Cells[1, 1].Formula);
        }

        [Fact]
        public void X11_ValidationFormListsDuplicateNameAndFieldOutsideList()
        {
            ExcelApplication.InputBoxHandler = (prompt, title, address, type) => "$B$2:$D$4";
            RunBehindLicenceCheck(new AddFixedListCommand());
            Sheet.Cells[3, 2].Value = "<Field name=\"Amount\" type=\"number\" value=\"Opportunity.Amount\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[3, 3].Value = "<Field name=\"Amount\" type=\"number\" value=\"Opportunity.Amount\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[8, 6].Value = "<Field name=\"Title\" type=\"text\" value=\"Opportunity.Name\" sortKey=\"0\" sortOrder=\"ascending\"/>";
            Sheet.Cells[9, 1].Value = "plain text is not checked";

            string[] errors = null;
            UiThread.Run(() =>
            {
                var form = ValidationForm.Instance;
                form.Show(addIn.ApplicationWindow, addIn.MessageBoxService, addIn.ActiveSheet);
                errors = form.Errors.ToArray();
                Assert.True(form.Visible);
                form.Close();
            });

            Assert.Equal(new[]
            {
                "C3: " + string.Format(Messages.VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE, "name", "Amount"),
                "F8: " + Messages.VALIDATION_ERROR_FIELD_NOT_IN_LIST,
            }, errors);
            Assert.Empty(messages.Shown);
        }

        /// <summary>
        /// The controller reads the objects through a session on the local server, and its
        /// blacklist from there, as after a login.
        /// </summary>
        private void UseSession(LocalHttpServer server)
        {
            var controller = typeof(SVFCloud.Excel.App.MainController);
            controller.GetField("salesforceLoginService", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(addIn.MainController, new SessionLogin(server.Url));
            ((SalesforceDefaultFilterProvider)controller.GetField("salesforceFilterProvider", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(addIn.MainController)).BlacklistUrl = server.Url + "list/blacklist.json";
        }

        [Fact]
        public void X4_ObjectPickerStoresTheChosenObject()
        {
            string[] listed = null;
            using (var server = new LocalHttpServer(Salesforce))
            {
                UseSession(server);
                UiThread.Run(() =>
                {
                    WhenShown<SObjectPickerForm>((form, n) =>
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
            }

            Assert.Equal(new[] { "Account" }, listed);
            Assert.Equal("Account", addIn.ActiveSheet.GetSobjectName());
        }

        [Fact]
        public void X5_FieldImportWritesChosenFieldsWithUniqueNamesDownAndAcross()
        {
            using (var server = new LocalHttpServer(Salesforce))
            {
                UseSession(server);
                addIn.ActiveSheet.SetSobjectName("Account");
                Sheet.Cells[1, 1].Value = "<Field name=\"Account_Name\" type=\"text\" value=\"Account.Name\"/>";

                Import(2, 2, 1);
                Import(5, 3, 2);
            }

            Assert.Equal(("Account_Name_001", "text", "Account.Name"), Field(2, 2));
            Assert.Equal(("Amount", "number", "Account.Amount"), Field(3, 2));
            Assert.Equal(("Account_Name_002", "text", "Account.Name"), Field(5, 3));
            Assert.Equal(("Amount_001", "number", "Account.Amount"), Field(5, 4));
            Assert.Equal("", (string)Sheet.Cells[6, 3].Formula);
            Assert.Empty(messages.Shown);
        }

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
                WhenShown<FieldImportForm>((form, n) =>
                {
                    var grid = (FieldGridPanel)typeof(FieldSelectionForm).GetField("fieldGridPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    // The grid is filled once the object's describe has been read.
                    grid.SetCheckedIndices(0, 1);
                    if (grid.GetCheckedItems().Length < 2 && n < 200)
                    {
                        return true;
                    }
                    form.OutputStyle = outputStyle;
                    FindButton(form, DialogResult.OK).PerformClick();
                    return false;
                });
                RunBehindLicenceCheck(new SelectFieldsCommand());
            }, 120);
        }

        private const string JSON = "application/json; charset=UTF-8";

        /// <summary>
        /// The REST answers of the one object the tests import from.
        /// </summary>
        private static void Salesforce(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (path.EndsWith("/blacklist.json"))
            {
                LocalHttpServer.Write(response, 200, JSON, "{\"sobject\":[],\"field\":[],\"childRelationship\":[]}");
            }
            else if (path.EndsWith("/sobjects"))
            {
                LocalHttpServer.Write(response, 200, JSON, "{\"sobjects\":[{\"name\":\"Account\",\"label\":\"Account\",\"queryable\":true,\"retrieveable\":true,\"layoutable\":true}]}");
            }
            else if (path.EndsWith("/sobjects/Account/describe"))
            {
                LocalHttpServer.Write(response, 200, JSON, "{\"name\":\"Account\",\"label\":\"Account\",\"childRelationships\":[],\"fields\":["
                    + "{\"name\":\"Name\",\"label\":\"Account Name\",\"type\":\"string\",\"referenceTo\":[],\"relationshipName\":null},"
                    + "{\"name\":\"Amount\",\"label\":\"Amount\",\"type\":\"double\",\"referenceTo\":[],\"relationshipName\":null}]}");
            }
            else
            {
                LocalHttpServer.Write(response, 404, JSON, "[{\"message\":\"not found\",\"errorCode\":\"NOT_FOUND\"}]");
            }
        }

        /// <summary>
        /// A logged-in session on the local server, standing in for the login services.
        /// </summary>
        private class SessionLogin : ISalesforceLoginService, ISalesforceSessionService
        {
            private readonly SalesforceSessionContext session;

            public SessionLogin(string url)
            {
                session = new SalesforceSessionContext { Url = url, Version = "48.0", SessionId = "session", User = "user" };
            }

            public IMessageBoxService MessageBoxService { get; set; }

            public event ThreadExceptionEventHandler LoggedIn { add { } remove { } }

            public SalesforceSessionContext GetCurrentSession() => session;

            public ISalesforceSessionService GetSessionService(object owner) => this;

            public bool IsLoggedin() => true;

            public Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null) => Task.FromResult(session);

            public Task LogoutAsync(object owner, CancellationToken? token = null) => Task.CompletedTask;

            public Task<SalesforceSessionContext> GetSessionAsync(CancellationToken? token = null) => Task.FromResult(session);

            public Task<bool> CheckRetryErrorAsync(Exception e, CancellationToken? token = null) => Task.FromResult(false);

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Records each message and answers Yes to questions and OK otherwise.
        /// </summary>
        private class RecordingMessageBox : IMessageBoxService
        {
            public List<string> Shown { get; } = new List<string>();

            public MessageBoxButtonType Show(object owner, string message, string title = null, MessageBoxButtonsType buttons = MessageBoxButtonsType.OK, MessageBoxIconType icon = MessageBoxIconType.Information, MessageBoxButtonType defaultButton = MessageBoxButtonType.None)
            {
                Shown.Add(message);
                return buttons == MessageBoxButtonsType.YesNo ? MessageBoxButtonType.Yes : MessageBoxButtonType.OK;
            }
        }
    }
}
