using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DraveNix.Utilities.Net;
using Microsoft.Win32;
using SVFCloud.Init.Configuration;
using SVFCloud.Web.Configuration;
using SVFCloud.Windows.Forms.Login;

namespace Tests.Server
{
    /// <summary>
    /// The stand-in servers (stubs/Server) on a free port, with an add-in pointed at them as a run
    /// points it: a setting.xml and a setting.json in its config directory, read by the add-in's
    /// initializers, the proxy applied as ThisAddIn applies it, and the blacklist registry value.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        private const string BlacklistKey = @"Software\DraveNix1st\SVF Cloud";

        private readonly ApplicationSettingsBase settings;
        private readonly string configDirectory = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid().ToString("N"));
        private readonly IWebProxy defaultProxy = WebRequest.DefaultWebProxy;

        public global::Server.StandInServer Server { get; }

        /// <param name="settings">The add-in's settings.</param>
        /// <param name="kind">excel or word: the update server's version path.</param>
        public StandIn(ApplicationSettingsBase settings, string kind)
        {
            this.settings = settings;
            Server = new global::Server.StandInServer(DataFile, NetUtils.GetRandomUnusedPort());
            Directory.CreateDirectory(configDirectory);
            File.WriteAllText(Path.Combine(configDirectory, "setting.xml"),
                "<setting>" +
                "<SFDC_USE_SOAP_LOGIN>True</SFDC_USE_SOAP_LOGIN>" +
                "<SFDC_LOGIN_URL_PREFIX>http://login.salesforce.com</SFDC_LOGIN_URL_PREFIX>" +
                "<PROXY_SETTING><WebProxySettings Type=\"User\"><Proxy>" + Server.Url + "</Proxy><Credential /></WebProxySettings></PROXY_SETTING>" +
                "<SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL>" + Server.Url + "admin/</SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL>" +
                "</setting>");
            File.WriteAllText(Path.Combine(configDirectory, "setting.json"), "{ \"autoUpdate\": { \"updateUrl\": \"" + Server.Url + "update/" + kind + "/version\" } }");
            settings.Reset();
            new ApplicationSettingsOverrideInitializer { ConfigDirectory = configDirectory, Settings = settings }.Initialize();
            new ApplicationConfigInitializer { ConfigDirectory = configDirectory }.Initialize();
            ((WebProxySettings)settings["PROXY_SETTING"]).UpdateDefault();
            Registry.CurrentUser.CreateSubKey(BlacklistKey).SetValue("blacklist", Server.Url + "blacklist.json");
        }

        public void Dispose()
        {
            Registry.CurrentUser.CreateSubKey(BlacklistKey).DeleteValue("blacklist", false);
            WebRequest.DefaultWebProxy = defaultProxy;
            settings.Reset();
            settings.Reload();
            File.WriteAllText(Path.Combine(configDirectory, "setting.json"), "{}");
            new ApplicationConfigInitializer { ConfigDirectory = configDirectory }.Initialize();
            Directory.Delete(configDirectory, true);
            Server.Dispose();
        }

        /// <summary>
        /// org.json beside the test assembly, else in stubs/Server of the repository.
        /// </summary>
        public static string DataFile
        {
            get
            {
                var directory = Path.GetDirectoryName(typeof(StandIn).Assembly.Location);
                for (var dir = directory; dir != null; dir = Path.GetDirectoryName(dir))
                {
                    foreach (var path in new[] { Path.Combine(dir, "org.json"), Path.Combine(dir, "stubs", "Server", "org.json") })
                        if (File.Exists(path))
                            return path;
                }
                throw new FileNotFoundException("org.json", directory);
            }
        }

        /// <summary>
        /// Runs <paramref name="login"/> on the UI thread, filling the SOAP login form it shows with
        /// the stand-in's user and clicking OK.
        /// </summary>
        public static void LoginThroughForm(Action login)
        {
            OnDialog<SoapLoginFormBase>((form, n) =>
            {
                if (n > 0) return false;
                form.UserName = "user@example.com";
                form.Password = "password1";
                form.SecurityToken = "TOKEN";
                ((Button)form.AcceptButton).PerformClick();
                return false;
            });
            login();
        }

        /// <summary>
        /// Calls <paramref name="step"/> every 50 ms, once a dialog of type T is shown, until the step
        /// returns false; gives up after 20 s.
        /// </summary>
        public static void OnDialog<T>(Func<T, int, bool> step) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            var n = 0;
            var ticks = 0;
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (++ticks > 400 || (form != null && !step(form, n++)))
                    timer.Dispose();
            };
            timer.Start();
        }
    }
}
