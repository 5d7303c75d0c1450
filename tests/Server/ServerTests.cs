/*
 * Runs the Excel add-in's login, session, metadata and activation paths end to end against
 * StandIn, which each test instance creates and Dispose tears down. Logins that show the SOAP
 * login form run inside UiThread.Run with StandIn.LoginThroughForm, which fills and submits the
 * form. LoggedInController wraps this for MainController after its BeginInit/EndInit pair. The
 * other facts drive LoginSoapClient, RESTClient and the login service directly. Expected object
 * lists come from the data file the server serves, so the assertions follow that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Codeplex.Data;
using SCRG.Properties;
using SVFCloud.Excel.App;
using SVFCloud.Excel.WebAPI;
using SVFCloud.Excel.WebAPI.Login;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.Threading.Tasks;
using SVFCloud.Web;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI;
using Tests.WinForms;
using Xunit;

namespace Tests.Server
{
    /// <summary>
    /// The Excel add-in against the stand-in servers (stubs/Server), pointed at them as a run does:
    /// a setting.xml in the add-in's config directory, the proxy applied as ThisAddIn applies it,
    /// and the blacklist registry value.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public sealed class ServerTests : IDisposable
    {
        /// <summary>
        /// Each fact gets a fresh StandIn, which starts the server and repoints settings, proxy and
        /// registry; Dispose undoes these steps.
        /// </summary>
        private readonly StandIn standIn = new StandIn(Settings.Default, "excel");
        /// <summary>
        /// Records the text of every message box shown, so facts can assert on what the user was
        /// told.
        /// </summary>
        private readonly RecordingMessageBox messages = new RecordingMessageBox();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public void LoginThroughTheSoapFormConnects()
        {
            using (var controller = LoggedInController())
            {
                Assert.True(controller.Connected);
                // A successful login shows a message naming the login host and the user.
                Assert.Contains(messages.Shown, m => m.Contains("login.salesforce.com") && m.Contains("user@example.com"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheStandInsMessage()
        {
            using (var client = new LoginSoapClient { Url = LoginUrl })
            {
                // The password alone, without the security token, is refused, and the exception
                // carries the server's error code and message.
                var e = Assert.Throws<SVFCloudWebException>(() => client.Login("user@example.com", "password1"));

                Assert.Equal("INVALID_LOGIN", e.ErrorCode);
                Assert.Equal("INVALID_LOGIN: Invalid username, password, security token; or user locked out.", e.ErrorMessage);

                // A cancelled call aborts the channel; the next login opens a new one.
                client.Abort();
                // The accepted credential is the password followed by the security token, the same
                // pair LoginThroughForm fills in.
                Assert.NotNull(client.Login("user@example.com", "password1TOKEN").sessionId);
            }
        }

        [Fact]
        public void KeepAliveAndLogoutRunWithTheSession()
        {
            using (var client = new LoginSoapClient { Url = LoginUrl })
            {
                // SetSession attaches the returned session, so later calls on the same client run
                // under it.
                client.SetSession(client.Login("user@example.com", "password1TOKEN"));

                Assert.True(client.GetServerTimestamp().Timestamp > DateTime.MinValue);
                client.Logout();
                // After Logout the same session is rejected with INVALID_SESSION_ID.
                Assert.Equal("INVALID_SESSION_ID", Assert.Throws<SVFCloudWebException>(() => client.GetServerTimestamp()).ErrorCode);
            }
        }

        [Fact]
        public void GetSObjectsListsTheQueryableObjectsLessTheBlacklisted()
        {
            using (var controller = LoggedInController())
            {
                DynamicJson data = DynamicJson.Parse(File.ReadAllText(StandIn.DataFile));
                // The expected list holds the queryable objects' names from the data file, minus
                // the blacklisted names, in ordinal order; GetSObjects must return exactly that
                // sequence.
                var blacklisted = data.Get<DynamicJson>("blacklist").Get<DynamicJson[]>("sobject").Select(o => o.Get<string>("name"));
                var expected = data.Get<DynamicJson[]>("sobjects").Where(o => o.Get<bool>("queryable"))
                    .Select(o => o.Get<string>("name")).Except(blacklisted).OrderBy(n => n, StringComparer.Ordinal);

                Assert.Equal(expected, controller.GetSObjects(null).Select(o => o.Name));
            }
        }

        [Fact]
        public void GetSObjectDescribeGivesTheFields()
        {
            using (var controller = LoggedInController())
            {
                var account = controller.GetSObjectDescribe(null, "Account");

                // Account's describe maps field names, references and child relationships; Logo__c
                // is not among the fields, and Contacts is the only child relationship.
                Assert.Contains("AnnualRevenue", account.Fields.Keys);
                Assert.DoesNotContain("Logo__c", account.Fields.Keys);
                Assert.Contains("Owner", account.References.Keys);
                Assert.Equal(new[] { "Contacts" }, account.ChildRelationships.Keys);
            }
        }

        [Fact]
        public void LogoutEndsTheSessionAtTheStandIn()
        {
            using (var service = new SalesforceLoginService { MessageBoxService = messages })
            {
                // LoginAsync runs to completion within the UI-thread call, while the handler set
                // up by LoginThroughForm answers the login form.
                UiThread.Run(() => StandIn.LoginThroughForm(() => service.LoginAsync(null).WaitSync()));
                var session = service.GetCurrentSession();
                // A separate REST client reuses the session's URL, id and version, so it shows
                // whether the server still accepts the session after logout.
                var rest = new RESTClient { BaseUrl = session.Url, SessionId = session.SessionId, Version = session.Version };
                Assert.NotNull(rest.GetSObjects());

                service.LogoutAsync(null).Wait();

                Assert.False(service.IsLoggedin());
                Assert.Equal("INVALID_SESSION_ID", Assert.Throws<SVFCloudWebException>(() => rest.GetSObjects()).ErrorCode);
            }
        }

        [Fact]
        public void ActivationIsRefused()
        {
            var activator = new ProductActivationService { ClientName = "Excel", MessageBoxService = messages };
            UiThread.Run(() =>
            {
                // Clicks OK on the first tick, then waits up to 40 ticks (about 2 s at the 50 ms
                // interval) for a message. It then clicks Cancel and stops, and that cancel makes
                // ProductActivation throw OperationCanceledException.
                StandIn.OnDialog<ProductActivationForm>((form, n) =>
                {
                    if (n == 0) ((Button)form.AcceptButton).PerformClick();
                    if (n < 40 && !messages.Shown.Any()) return true;
                    ((Button)form.CancelButton).PerformClick();
                    return false;
                });
                Assert.Throws<OperationCanceledException>(() => activator.ProductActivation(IntPtr.Zero));
            });

            // The refusal leaves the product unactivated and shows exactly one message: the
            // failed-activation text filled with the refusal code.
            Assert.False(activator.ProductActivated);
            Assert.Equal(string.Format(SVFCloud.Excel.Resources.Messages.DIALOG_TEXT_ERR_ACTIVATION_FAILED, "ACTIVATION_REFUSED"), messages.Shown.Single());
        }

        private const string LoginUrl = "http://login.salesforce.com/services/Soap/u/48.0";

        private MainController LoggedInController()
        {
            var controller = new MainController { MessageBoxService = messages };
            // The BeginInit/EndInit pair runs before Login; the caller owns the returned
            // controller and disposes it.
            controller.BeginInit();
            controller.EndInit();
            UiThread.Run(() => StandIn.LoginThroughForm(() => controller.Login(null)));
            return controller;
        }
    }
}
