using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using SVFCloud.Init;
using SVFCloud.Init.Configuration;
using SVFCloud.Init.NLog;
using SVFCloud.Web.Init.Net;
using SVFCloud.Init.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Windows.Forms;
using SVFCloud.Word.App;
using SVFCloud.Word.Models;
using SVFCloud.Word.Update;
using SVFCloud.Word.WebAPI;
using DraveNix.Utilities.Office.Tools.Word;
using DraveNix.Utilities.Office.Tools.Windows;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word
{
    /// <summary>
    /// The Word add-in. Startup wires the services that the ribbon hands to its commands, and
    /// the ribbon is refreshed whenever the active document or window changes.
    /// </summary>
    public sealed partial class ThisAddIn
    {
        private static readonly global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();

        private IApplicationInitializer initializer;
        private IWindowManager windowManager;
        private IWin32Window hostWindow;

        public IMessageBoxService MessageBoxService { get; set; }

        public MainController MainController { get; private set; }

        public ProductActivationService ProductActivator { get; private set; }

        public ApplicationUpdater Updater { get; private set; }

        public MainRibbon Ribbon { get; private set; }

        /// <summary>
        /// Owner of the dialogs: the active Word window, or null when none is known.
        /// </summary>
        public IWin32Window ActiveWindow => hostWindow ?? GetWindow(windowManager?.ActiveWindow?.Hwnd);

        /// <summary>
        /// Parent of the modeless validation form: the window Word shows the documents in.
        /// </summary>
        public IWin32Window ApplicationWindow => ActiveWindow;

        public CultureInfo ApplicationUICulture => CultureInfo.CurrentUICulture;

        /// <summary>
        /// The active document, read fresh on each call; null when no document is open.
        /// </summary>
        public DocumentContent ActiveDocumentContent =>
            Application == null || Application.Documents.Count <= 0 ? null : DocumentContent.Create(Application.ActiveDocument);

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var assembly = typeof(ThisAddIn).Assembly;
            var directory = Path.GetDirectoryName(assembly.Location);
            initializer = ApplicationInitializerCollection.Create(
                new ApplicationConfigInitializer { ConfigDirectory = directory },
                new NLogConfigInitializer { ConfigDirectory = directory },
                new ApplicationSettingsUpgradeInitializer { Settings = Properties.Settings.Default, NeedUpgradeName = nameof(Properties.Settings.NEED_UPGRADE) },
                new ApplicationSettingsOverrideInitializer { ConfigDirectory = directory, Settings = Properties.Settings.Default },
                new SecurityProtocolInitializer(),
                new BrowserEmulationInitializer(),
                new SystemInfoPrintInitializer { Assembly = assembly });
            initializer.Initialize();
            Properties.Settings.Default.PROXY_SETTING.UpdateDefault();

            System.Windows.Forms.Application.ThreadException += Application_ThreadException;

            // The message box service comes first, because the controller copies it into its
            // login service in EndInit.
            MessageBoxService = new WinFormsMessageBoxService { DefaultTitle = "SVF Cloud" };
            MainController = new MainController { MessageBoxService = MessageBoxService };
            MainController.BeginInit();
            MainController.EndInit();

            var version = assembly.GetName().Version;
            ProductActivator = new ProductActivationService
            {
                ClientName = "Word",
                ClientVersion = version.ToString(),
                MessageBoxService = MessageBoxService,
            };
            Updater = new ApplicationUpdater
            {
                MessageBoxService = MessageBoxService,
                Version = version,
                WorkDirectory = directory,
            };
            Updater.UpdateCompleted += (s, args) => RefreshRibbon();

            // A host that shows Word in a window of its own offers it as a service; otherwise the
            // Word windows are followed through the window manager.
            hostWindow = serviceProvider.GetService(typeof(IWin32Window)) as IWin32Window;
            if (hostWindow == null)
            {
                windowManager = WindowManager.Create(Application);
                windowManager.BeginInit();
                windowManager.EndInit();
            }

            var events = (ApplicationEvents4_Event)Application;
            events.DocumentChange += RefreshRibbon;
            events.WindowActivate += (doc, wn) => RefreshRibbon();

            RefreshRibbon();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
            windowManager?.Dispose();
            MainController?.Dispose();
            initializer?.Dispose();
        }

        private void RefreshRibbon()
        {
            Ribbon?.OnDocmentChange(ActiveDocumentContent);
        }

        private static IWin32Window GetWindow(IntPtr? hwnd)
        {
            return hwnd.HasValue && hwnd.Value != IntPtr.Zero ? new Win32Window(hwnd.Value) : null;
        }

        /// <summary>
        /// Failures of the ribbon commands end here; they are logged and shown.
        /// </summary>
        private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            logger.Error(e.Exception);
            MessageBoxService?.Alert(ActiveWindow, Resources.Messages.DIALOG_TEXT_SYSTEM_ERROR, null, MessageBoxIconType.Error);
        }

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
    }
}
