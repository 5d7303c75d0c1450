using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SCRG.Properties;
using SVFCloud.Init;
using SVFCloud.Init.Configuration;
using SVFCloud.Init.NLog;
using SVFCloud.Init.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Web.Init.Net;
using SVFCloud.Windows.Forms;
using SVFCloud.Excel.App;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Update;
using SVFCloud.Excel.WebAPI;
using DraveNix.Utilities.Office.Tools.Excel;
using DraveNix.Utilities.Office.Tools.Windows;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel
{
    /// <summary>
    /// The Excel add-in. Startup wires the services that the ribbon hands to its commands, and
    /// the ribbon is refreshed whenever the active workbook, sheet or window changes.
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
        /// Owner of the dialogs: the active Excel window, or null when none is known.
        /// </summary>
        public IWin32Window ActiveWindow => hostWindow ?? GetWindow(windowManager?.ActiveWindow?.Hwnd);

        /// <summary>
        /// Parent of the modeless validation form: the window Excel shows the workbooks in.
        /// </summary>
        public IWin32Window ApplicationWindow => hostWindow ?? GetWindow((IntPtr)Application.Hwnd);

        /// <summary>
        /// The active worksheet, read fresh on each call; null when no workbook is open or the
        /// active sheet is not a worksheet.
        /// </summary>
        public Spreadsheet ActiveSheet => Application == null ? null : Spreadsheet.Create(Application);

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var assembly = typeof(ThisAddIn).Assembly;
            var directory = Path.GetDirectoryName(assembly.Location);
            initializer = ApplicationInitializerCollection.Create(
                new ApplicationConfigInitializer { ConfigDirectory = directory },
                new NLogConfigInitializer { ConfigDirectory = directory },
                new ApplicationSettingsUpgradeInitializer { Settings = Settings.Default, NeedUpgradeName = nameof(Settings.NEED_UPGRADE) },
                new ApplicationSettingsOverrideInitializer { ConfigDirectory = directory, Settings = Settings.Default },
                new SecurityProtocolInitializer(),
                new BrowserEmulationInitializer(),
                new SystemInfoPrintInitializer { Assembly = assembly });
            initializer.Initialize();
            Settings.Default.PROXY_SETTING.UpdateDefault();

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
                ClientName = "Excel",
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

            // A host that shows Excel in a window of its own offers it as a service; otherwise the
            // Excel windows are followed through the window manager.
            hostWindow = serviceProvider.GetService(typeof(IWin32Window)) as IWin32Window;
            if (hostWindow == null)
            {
                windowManager = WindowManager.Create(Application);
                windowManager.BeginInit();
                windowManager.EndInit();
            }

            // A deactivated or closing workbook leaves no sheet until the next activation.
            var events = (AppEvents_Event)Application;
            events.WorkbookActivate += wb => RefreshRibbon();
            events.WorkbookDeactivate += wb => Ribbon?.OnDocmentChange(null);
            events.WorkbookOpen += wb => RefreshRibbon();
            events.NewWorkbook += wb => RefreshRibbon();
            events.SheetActivate += sh => RefreshRibbon();
            events.WindowActivate += (wb, wn) => RefreshRibbon();
            events.WindowDeactivate += (wb, wn) => Ribbon?.OnDocmentChange(null);
            events.WorkbookBeforeClose += (Workbook wb, ref bool cancel) => Ribbon?.OnDocmentChange(null);
            events.ProtectedViewWindowActivate += pvw => RefreshRibbon();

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
            Ribbon?.OnDocmentChange(ActiveSheet);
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
