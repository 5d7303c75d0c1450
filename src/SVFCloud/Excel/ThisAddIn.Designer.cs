#pragma warning disable 1591

namespace SVFCloud.Excel
{
    /// <summary>
    /// The part of the add-in that VSTO generates: Excel creates it with its factory and a service
    /// provider, then calls <see cref="Initialize"/>, <see cref="CreateRibbonObjects"/> and
    /// <see cref="FinishInitialization"/> (which raises <see cref="Startup"/>), and
    /// <see cref="OnShutdown"/> when it unloads the add-in.
    /// </summary>
    public sealed partial class ThisAddIn : global::System.IDisposable
    {
        private global::System.IServiceProvider serviceProvider;

        internal global::Microsoft.Office.Interop.Excel.Application Application;

        public event global::System.EventHandler Startup;

        public event global::System.EventHandler Shutdown;

        public ThisAddIn(global::Microsoft.Office.Tools.Excel.ApplicationFactory factory, global::System.IServiceProvider serviceProvider)
        {
            Globals.Factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public void Initialize()
        {
            this.Application = (global::Microsoft.Office.Interop.Excel.Application)this.serviceProvider.GetService(typeof(global::Microsoft.Office.Interop.Excel.Application));
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }

        public object[] CreateRibbonObjects()
        {
            this.Ribbon = new MainRibbon();
            return new object[] { this.Ribbon };
        }

        public void FinishInitialization()
        {
            this.Startup?.Invoke(this, global::System.EventArgs.Empty);
        }

        public void OnShutdown()
        {
            this.Shutdown?.Invoke(this, global::System.EventArgs.Empty);
        }

        public void Dispose()
        {
            this.Ribbon?.Dispose();
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static global::Microsoft.Office.Tools.Excel.ApplicationFactory Factory { get; set; }
    }
}
