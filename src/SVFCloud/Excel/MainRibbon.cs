/*
 * Handles ribbon clicks by building a command object for each button, giving it services held by
 * the add-in, and running it with a parameter that is read only when the command runs, usually the
 * active sheet. Every click goes through the generic Execute, which injects whatever services the
 * command's interfaces ask for and routes any exception to the Windows Forms thread-exception
 * handler. After each command, Execute calls OnDocmentChange. That method recomputes which buttons
 * are enabled from the update state, the Salesforce setting, the connection state and whether a
 * sheet is open.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.App.Commands;
using DraveNix.Utilities.Windows.Input;
using System.Reflection;
using SCRG.Properties;

namespace SVFCloud.Excel
{
    public partial class MainRibbon
    {
        /// <summary>
        /// When no paramProvider is given the command receives default(T), so a command over a
        /// reference type, such as LoginCommand&lt;object&gt;, gets null.
        /// </summary>
        private void Execute<T>(ICommand<T> command, Func<T> paramProvider = default(Func<T>))
        {
            Execute(() =>
            {
                // Each check is independent, so a command implementing several of these interfaces
                // receives every matching service, read from Globals.ThisAddIn at the moment of
                // the click.
                if (command is IMessageBoxCommand mbcommand) mbcommand.MessageBoxService = Globals.ThisAddIn.MessageBoxService;
                if (command is IControllerCommand ccommand) ccommand.Controller = Globals.ThisAddIn.MainController;
                if (command is IProductActivationServiceCommand pacommand) pacommand.ProductActivator = Globals.ThisAddIn.ProductActivator;
                if (command is IApplicationUpdaterCommand aucommand) aucommand.Updater = Globals.ThisAddIn.Updater;
                if (command is IOwnerCommand ocommand) ocommand.Owner = Globals.ThisAddIn.ActiveWindow;

                // The provider is invoked only here, after injection, so the active sheet is the
                // one current when the command actually runs.
                command.Execute(paramProvider != null ? paramProvider() : default(T));
            });
            // This lies outside the try, so button states are refreshed even after a command
            // threw, since Execute(Action) has already caught the exception.
            OnDocmentChange(Globals.ThisAddIn.ActiveSheet);
        }

        /// <summary>
        /// Keeps exceptions from leaving the ribbon event handler by passing them to
        /// Application.OnThreadException. That raises Application.ThreadException, or shows the
        /// default error dialog if nothing handles it.
        /// </summary>
        private void Execute(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                System.Windows.Forms.Application.OnThreadException(e);
            }
        }

        /// <summary>
        /// ドキュメントが変わったら呼ばれる
        /// </summary>
        public void OnDocmentChange(Spreadsheet content)
        {
            // アップデート未適用かどうか (true until an update has been installed)
            bool notUpdated = Globals.ThisAddIn.Updater == null || !Globals.ThisAddIn.Updater.Updated;
            // セールスフォース使用可能であることの判定
            bool useSalesforce = notUpdated && Settings.Default.UseSalesforce();

            // 認証ボタンの使用可能状態の設定
            loginButton.Enabled = useSalesforce && !Globals.ThisAddIn.MainController.Connected;
            // Exactly one of login and logout is enabled while Salesforce is usable. Both are off
            // once an update has been installed.
            logoutButton.Enabled = useSalesforce && Globals.ThisAddIn.MainController.Connected;

            // A null sheet or an installed update disables every sheet-related button.
            if (content != null && notUpdated)
            {
                // Object selection needs Salesforce to be usable but does not check whether a
                // connection exists.
                selectObjectButton.Enabled = useSalesforce;
                // Field selection also needs a name from GetSobjectName on the sheet; a null or
                // empty name keeps it disabled.
                selectFieldButton.Enabled = useSalesforce && !string.IsNullOrEmpty(content.GetSobjectName());

                // Item buttons do not depend on Salesforce or the connection. They only need an
                // open sheet and no installed update.
                addListMenu.Enabled = true;
                addTextButton.Enabled = true;
                addNumberButton.Enabled = true;
                addDateButton.Enabled = true;
                addBooleanButton.Enabled = true;
                addImageButton.Enabled = true;
                addBarcodeMenu.Enabled = true;
                addFormButton.Enabled = true;

                editItemButton.Enabled = true;
                errorCheckButton.Enabled = true;
            }
            else
            {
                // Reached when there is no sheet or an update is installed; the Salesforce and
                // connection state play no part here.
                selectObjectButton.Enabled = false;
                selectFieldButton.Enabled = false;

                addListMenu.Enabled = false;
                addTextButton.Enabled = false;
                addNumberButton.Enabled = false;
                addDateButton.Enabled = false;
                addBooleanButton.Enabled = false;
                addImageButton.Enabled = false;
                addBarcodeMenu.Enabled = false;
                addFormButton.Enabled = false;

                editItemButton.Enabled = false;
                errorCheckButton.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing; button states are set by OnDocmentChange, not by the Load event.
        /// </summary>
        private void This_Load(object sender, RibbonUIEventArgs e)
        {
        }

        private void LoginButton_Click(object sender, RibbonControlEventArgs e)
        {
            // No provider is given, so the command receives null.
            Execute(new LoginCommand<object>());
        }

        private void LogoutButton_Click(object sender, RibbonControlEventArgs e)
        {
            // T is inferred from the ICommand<T> that LogoutCommand implements; with no provider
            // it gets default(T).
            Execute(new LogoutCommand());
        }

        private void SelectObjectButton_Click(object sender, RibbonControlEventArgs e)
        {
            // The lambda defers reading ActiveSheet until Execute invokes it inside the try block.
            Execute(new SelectObjectCommand(), ()=>Globals.ThisAddIn.ActiveSheet);
        }

        private void SelectFieldButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new SelectFieldsCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void OptionsButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new OptionsCommand());
        }

        private void HelpButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new HelpCommand());
        }

        private void VersionButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Passes the assembly that contains this ribbon code as the command's parameter.
            Execute(new VersionCommand(), ()=> Assembly.GetExecutingAssembly());
        }

        private void AddFixedListButton_Click(object sender, RibbonControlEventArgs e)
        {
            // The fixed and expandable list buttons both pass the active sheet and differ only in
            // the command type.
            Execute(new AddFixedListCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddExpandListButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddExtendListCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddTextButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddTextCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddNumberButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddNumberCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddDateButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddDateCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBooleanButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBooleanCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddImageButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddImageCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodeEan8Button_Click(object sender, RibbonControlEventArgs e)
        {
            // All barcode buttons share AddBarcodeCommand and differ only in the Symbol string,
            // which is set before Execute injects services.
            Execute(new AddBarcodeCommand() { Symbol = "ean8" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodeEan13Button_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBarcodeCommand() { Symbol = "ean13" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodeCodabarButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBarcodeCommand() { Symbol = "codabar" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodeCode39Button_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBarcodeCommand() { Symbol = "code39" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodeItfButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBarcodeCommand() { Symbol = "itf" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddBarcodQrButton_Click(object sender, RibbonControlEventArgs e)
        {
            // The QR button uses the same command with the symbol "qr_model2".
            Execute(new AddBarcodeCommand() { Symbol = "qr_model2" }, () => Globals.ThisAddIn.ActiveSheet);
        }

        private void AddFormButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddFormCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void EditItemButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Edit takes the active sheet like the add buttons and is enabled under the same
            // conditions.
            Execute(new EditItemCommand(), () => Globals.ThisAddIn.ActiveSheet);
        }

        private void ErrorCheckButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Only this command is given a constructor argument, the application window read at
            // click time. It is separate from any Owner that Execute injects through
            // IOwnerCommand.
            Execute(new ValidationCheckCommand(Globals.ThisAddIn.ApplicationWindow), () => Globals.ThisAddIn.ActiveSheet);
        }
    }
}
