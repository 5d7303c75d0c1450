using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using SVFCloud.Excel;
using SVFCloud.Excel.App.Commands;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using ExcelApplication = Microsoft.Office.Interop.Excel.Application;

namespace Tests.Excel
{
    /// <summary>
    /// What the Excel tests share: the add-in started as Excel starts it, and its commands run
    /// from the step after the licence check.
    /// </summary>
    internal static class ExcelAddIn
    {
        /// <summary>
        /// Starts the add-in on <paramref name="app"/> as VSTO starts it, ribbon included.
        /// </summary>
        public static ThisAddIn Start(ExcelApplication app)
        {
            var services = new ServiceContainer();
            services.AddService(typeof(ExcelApplication), app);
            services.AddService(typeof(IWin32Window), new NativeWindow());
            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Excel.ApplicationFactory(), services);
            addIn.Initialize();
            addIn.CreateRibbonObjects();
            addIn.FinishInitialization();
            return addIn;
        }

        /// <summary>
        /// Injects the services as MainRibbon.Execute does, then runs what follows the licence check.
        /// </summary>
        public static void RunBehindLicenceCheck(ThisAddIn addIn, AbstractCommand<Spreadsheet> command)
        {
            if (command is IMessageBoxCommand mbcommand) mbcommand.MessageBoxService = addIn.MessageBoxService;
            if (command is IControllerCommand ccommand) ccommand.Controller = addIn.MainController;
            if (command is IProductActivationServiceCommand pacommand) pacommand.ProductActivator = addIn.ProductActivator;
            if (command is IApplicationUpdaterCommand aucommand) aucommand.Updater = addIn.Updater;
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
        /// The SVF tag in the formula of <paramref name="cell"/>.
        /// </summary>
        public static XElement Tag(Range cell) => CellTag.CreateCell((string)cell.Formula).Elements().Single();
    }
}
