/*
 * Builds the add-in's ribbon tab and turns each button click into a newly created command. A click
 * handler passes its command, and optionally a parameter provider, to the generic Execute. Execute
 * gives the command the add-in services it asks for, runs it with every exception caught, and then
 * calls OnDocmentChange. OnDocmentChange sets which buttons are enabled from four inputs: the
 * updater state, the Salesforce setting, the controller's connection and the document's stored
 * object name. InitializeComponent creates the controls through the ribbon factory and sorts them
 * into three groups. It also wires each Click event to its handler.
 */
using System;
using System.Drawing;

using Microsoft.Office.Tools.Ribbon;

using SVFCloud.Word.App.Commands;
using SVFCloud.Word.Properties;

namespace SVFCloud.Word
{
    public partial class MainRibbon : RibbonBase
    {
        /// <summary>
        /// Owns ribbonEscapeReplacer, which is created with this container, so disposing the
        /// container in Dispose releases it too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        internal RibbonTab SVFCloudWordTab;
        internal RibbonGroup connectGroup;
        internal RibbonSeparator separator1;
        /// <summary>
        /// Its Target is set to this ribbon inside InitializeComponent, between its BeginInit and
        /// EndInit calls.
        /// </summary>
        private DraveNix.Utilities.Office.Tools.Ribbon.RibbonEscapeReplacer ribbonEscapeReplacer;
        internal RibbonGroup itemsGroup;
        internal RibbonGroup settingsGroup;
        internal RibbonSeparator separator2;
        internal RibbonSeparator separator3;
        internal RibbonSeparator separator4;

        /// <summary>
        /// The factory from the add-in's Globals has to be handed to the base before
        /// InitializeComponent runs, because every control is created through Factory.
        /// </summary>
        public MainRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container is released only on an explicit Dispose call (disposing is true), not
        /// during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs a command created fresh by a click handler. It first fills in whichever add-in
        /// services the command asks for through its marker interfaces, then refreshes the ribbon
        /// from the active document.
        /// </summary>
        private void Execute<T>(DraveNix.Utilities.Windows.Input.ICommand<T> command, Func<T> paramProvider = null)
        {
            Execute(() => {
                // Each marker check is a separate if, so a command that implements several
                // interfaces gets every matching service. The values are read from Globals at
                // click time, so the command sees the current controller, updater and window.
                if (command is IMessageBoxCommand commandWithMessageBox)
                {
                    commandWithMessageBox.MessageBoxService = Globals.ThisAddIn.MessageBoxService;
                }
                if (command is IControllerCommand controllerCommand)
                {
                    controllerCommand.Controller = Globals.ThisAddIn.MainController;
                }
                if (command is IProductActivationServiceCommand productActivationServiceCommand)
                {
                    productActivationServiceCommand.ProductActivator = Globals.ThisAddIn.ProductActivator;
                }
                if (command is IApplicationUpdaterCommand applicationUpdaterCommand)
                {
                    applicationUpdaterCommand.Updater = Globals.ThisAddIn.Updater;
                }
                if (command is IOwnerCommand ownerCommand)
                {
                    // Commands use this window as the parent of their alerts and dialogs.
                    // SelectFieldsCommand, for example, passes it to ShowDialog.
                    ownerCommand.Owner = Globals.ThisAddIn.ActiveWindow;
                }

                // The parameter is read only now, inside the guard, so it reflects the document
                // active at click time. A provider that throws is reported like a failed command.
                // With no provider, the command receives default(T).
                var param = paramProvider != null ? paramProvider.Invoke() : default(T);
                command.Execute(param);
            });
            // Failures never reach this line because the inner Execute catches them, so button
            // states are refreshed even after a failed command. Login, logout and object selection
            // all change what should be enabled.
            OnDocmentChange(Globals.ThisAddIn.ActiveDocumentContent);
        }

        /// <summary>
        /// Hands any exception to Application.OnThreadException instead of rethrowing it. As a
        /// result, the generic Execute always goes on to refresh the buttons.
        /// </summary>
        private void Execute(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception ex)
            {
                // The exception goes to the Windows Forms thread exception handler instead of
                // escaping the ribbon click callback.
                System.Windows.Forms.Application.OnThreadException(ex);
            }
        }

        /// <summary>
        /// For example, with Salesforce in use, no update applied, a session connected and a
        /// document with no object name: login is off, logout is on, select object is on, select
        /// fields is off, and every add, edit and check button is on.
        /// </summary>
        public void OnDocmentChange(Models.DocumentContent content)
        {
            // Once the updater reports Updated, every button this method touches is disabled.
            // Options, help and version are never changed here.
            var notUpdated = Globals.ThisAddIn.Updater == null || !Globals.ThisAddIn.Updater.Updated;
            // A missing updater counts as not updated. An applied update therefore turns the
            // Salesforce buttons off even while a session is connected.
            var sfLink = notUpdated && Settings.Default.UseSalesforce();
            // Login and logout are mutually exclusive, and both are off when Salesforce is not in
            // use.
            loginButton.Enabled = sfLink && !Globals.ThisAddIn.MainController.Connected;
            logoutButton.Enabled = sfLink && Globals.ThisAddIn.MainController.Connected;
            // Item buttons do not depend on the connection. They need only a document and no
            // applied update.
            if (content != null && notUpdated)
            {
                selectObjectButton.Enabled = sfLink;
                // Choosing fields requires an object to be set on the document first.
                selectFieldButton.Enabled = sfLink && !string.IsNullOrEmpty(content.GetSobjectName());
                addListButton.Enabled = true;
                addTextButton.Enabled = true;
                addNumberButton.Enabled = true;
                addDateButton.Enabled = true;
                addBooleanButton.Enabled = true;
                addImageButton.Enabled = true;
                addBarcodeMenu.Enabled = true;
                editItemButton.Enabled = true;
                errorCheckButton.Enabled = true;
            }
            else
            {
                // With no document, or once an update has been applied, every document button is
                // off, including both Salesforce buttons, whatever the connection state.
                selectObjectButton.Enabled = false;
                selectFieldButton.Enabled = false;
                addListButton.Enabled = false;
                addTextButton.Enabled = false;
                addNumberButton.Enabled = false;
                addDateButton.Enabled = false;
                addBooleanButton.Enabled = false;
                addImageButton.Enabled = false;
                addBarcodeMenu.Enabled = false;
                editItemButton.Enabled = false;
                errorCheckButton.Enabled = false;
            }
        }

        private void This_Load(object sender, RibbonUIEventArgs e)
        {
        }

        private void LoginButton_Click(object sender, RibbonControlEventArgs e)
        {
            // No parameter provider is passed here, so the command receives default(object), which
            // is null. The logout, options and help handlers work the same way.
            Execute(new LoginCommand<object>());
        }

        private void LogoutButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new LogoutCommand());
        }

        private void SelectObjectButton_Click(object sender, RibbonControlEventArgs e)
        {
            // The provider returns null when no document is active. SelectObjectCommand's
            // BeforeExecute handles that case by showing an alert and cancelling.
            Execute(new SelectObjectCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void SelectFieldButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new SelectFieldsCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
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
            // The lambda runs in this assembly, so the version shown is the add-in's own.
            Execute(new VersionCommand(), () => System.Reflection.Assembly.GetExecutingAssembly());
        }

        private void AddListButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddListCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddTextButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddTextCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddNumberButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddNumberCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddDateButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddDateCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddBooleanButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddBooleanCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddImageButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new AddImageCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void AddBarcodeButton_Click(object sender, RibbonControlEventArgs e)
        {
            // All barcode menu buttons share this handler, and the clicked button's Tag supplies
            // the symbol. The cast runs before Execute's guard.
            var button = sender as RibbonButton;
            Execute(new AddBarcodeCommand() { Symbol = (string)button.Tag }, () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void EditItemButton_Click(object sender, RibbonControlEventArgs e)
        {
            Execute(new EditItemCommand(), () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        private void ErrorCheckButton_Click(object sender, RibbonControlEventArgs e)
        {
            // This command receives its window and culture through the constructor, built before
            // the guard, and not through the injected properties.
            var command = new ValidationCheckCommand(Globals.ThisAddIn.ApplicationWindow, Globals.ThisAddIn.ApplicationUICulture);
            Execute(command, () => Globals.ThisAddIn.ActiveDocumentContent);
        }

        /// <summary>
        /// All controls are created first. Then the tab, the groups and the ribbon have their
        /// layout suspended while each control is configured, and resumed at the end. Captions are
        /// not set in code; they come from the resource manager through ApplyResources. All six
        /// barcode buttons share one Click handler. The three settings buttons keep the default
        /// control size because no ControlSize is set for them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainRibbon));
            SVFCloudWordTab = Factory.CreateRibbonTab();
            connectGroup = Factory.CreateRibbonGroup();
            loginButton = Factory.CreateRibbonButton();
            logoutButton = Factory.CreateRibbonButton();
            separator1 = Factory.CreateRibbonSeparator();
            selectObjectButton = Factory.CreateRibbonButton();
            selectFieldButton = Factory.CreateRibbonButton();
            itemsGroup = Factory.CreateRibbonGroup();
            addListButton = Factory.CreateRibbonButton();
            separator2 = Factory.CreateRibbonSeparator();
            addTextButton = Factory.CreateRibbonButton();
            addNumberButton = Factory.CreateRibbonButton();
            addDateButton = Factory.CreateRibbonButton();
            addBooleanButton = Factory.CreateRibbonButton();
            addImageButton = Factory.CreateRibbonButton();
            addBarcodeMenu = Factory.CreateRibbonMenu();
            addBarcodeEan8Button = Factory.CreateRibbonButton();
            addBarcodeEan13Button = Factory.CreateRibbonButton();
            addBarcodeCodabarButton = Factory.CreateRibbonButton();
            addBarcodeCode39Button = Factory.CreateRibbonButton();
            addBarcodeItfButton = Factory.CreateRibbonButton();
            addBarcodQrButton = Factory.CreateRibbonButton();
            separator3 = Factory.CreateRibbonSeparator();
            editItemButton = Factory.CreateRibbonButton();
            separator4 = Factory.CreateRibbonSeparator();
            errorCheckButton = Factory.CreateRibbonButton();
            settingsGroup = Factory.CreateRibbonGroup();
            optionsButton = Factory.CreateRibbonButton();
            helpButton = Factory.CreateRibbonButton();
            versionButton = Factory.CreateRibbonButton();
            ribbonEscapeReplacer = new DraveNix.Utilities.Office.Tools.Ribbon.RibbonEscapeReplacer(components);
            SVFCloudWordTab.SuspendLayout();
            connectGroup.SuspendLayout();
            itemsGroup.SuspendLayout();
            settingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ribbonEscapeReplacer).BeginInit();
            SuspendLayout();
            //
            // SVFCloudWordTab
            //
            SVFCloudWordTab.Groups.Add(connectGroup);
            SVFCloudWordTab.Groups.Add(itemsGroup);
            SVFCloudWordTab.Groups.Add(settingsGroup);
            resources.ApplyResources(SVFCloudWordTab, "SVFCloudWordTab");
            SVFCloudWordTab.Name = "SVFCloudWordTab";
            //
            // connectGroup
            //
            connectGroup.Items.Add(loginButton);
            connectGroup.Items.Add(logoutButton);
            connectGroup.Items.Add(separator1);
            connectGroup.Items.Add(selectObjectButton);
            connectGroup.Items.Add(selectFieldButton);
            resources.ApplyResources(connectGroup, "connectGroup");
            connectGroup.Name = "connectGroup";
            //
            // loginButton
            //
            loginButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            loginButton.Image = Properties.Resources.ICON_MAINMENU_CONNECT;
            resources.ApplyResources(loginButton, "loginButton");
            loginButton.Name = "loginButton";
            loginButton.ShowImage = true;
            loginButton.Click += LoginButton_Click;
            //
            // logoutButton
            //
            logoutButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            logoutButton.Image = Properties.Resources.ICON_MAINMENU_DISCONNECT;
            resources.ApplyResources(logoutButton, "logoutButton");
            logoutButton.Name = "logoutButton";
            logoutButton.ShowImage = true;
            logoutButton.Click += LogoutButton_Click;
            //
            // separator1
            //
            separator1.Name = "separator1";
            //
            // selectObjectButton
            //
            selectObjectButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            selectObjectButton.Image = Properties.Resources.RIBBON_SET_SOBJECT;
            resources.ApplyResources(selectObjectButton, "selectObjectButton");
            selectObjectButton.Name = "selectObjectButton";
            selectObjectButton.ShowImage = true;
            selectObjectButton.Click += SelectObjectButton_Click;
            //
            // selectFieldButton
            //
            selectFieldButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            selectFieldButton.Image = Properties.Resources.ICON_MAINMENU_DL;
            resources.ApplyResources(selectFieldButton, "selectFieldButton");
            selectFieldButton.Name = "selectFieldButton";
            selectFieldButton.ShowImage = true;
            selectFieldButton.Click += SelectFieldButton_Click;
            //
            // itemsGroup
            //
            itemsGroup.Items.Add(addListButton);
            itemsGroup.Items.Add(separator2);
            itemsGroup.Items.Add(addTextButton);
            itemsGroup.Items.Add(addNumberButton);
            itemsGroup.Items.Add(addDateButton);
            itemsGroup.Items.Add(addBooleanButton);
            itemsGroup.Items.Add(addImageButton);
            itemsGroup.Items.Add(addBarcodeMenu);
            itemsGroup.Items.Add(separator3);
            itemsGroup.Items.Add(editItemButton);
            itemsGroup.Items.Add(separator4);
            itemsGroup.Items.Add(errorCheckButton);
            resources.ApplyResources(itemsGroup, "itemsGroup");
            itemsGroup.Name = "itemsGroup";
            //
            // addListButton
            //
            addListButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addListButton.Image = Properties.Resources.RIBBON_ITEM_LIST;
            resources.ApplyResources(addListButton, "addListButton");
            addListButton.Name = "addListButton";
            addListButton.ShowImage = true;
            addListButton.Click += AddListButton_Click;
            //
            // separator2
            //
            separator2.Name = "separator2";
            //
            // addTextButton
            //
            addTextButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addTextButton.Image = Properties.Resources.RIBBON_ITEM_TEXT;
            resources.ApplyResources(addTextButton, "addTextButton");
            addTextButton.Name = "addTextButton";
            addTextButton.ShowImage = true;
            addTextButton.Click += AddTextButton_Click;
            //
            // addNumberButton
            //
            addNumberButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addNumberButton.Image = Properties.Resources.RIBBON_ITEM_NUMBER;
            resources.ApplyResources(addNumberButton, "addNumberButton");
            addNumberButton.Name = "addNumberButton";
            addNumberButton.ShowImage = true;
            addNumberButton.Click += AddNumberButton_Click;
            //
            // addDateButton
            //
            addDateButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addDateButton.Image = Properties.Resources.RIBBON_ITEM_DATE;
            resources.ApplyResources(addDateButton, "addDateButton");
            addDateButton.Name = "addDateButton";
            addDateButton.ShowImage = true;
            addDateButton.Click += AddDateButton_Click;
            //
            // addBooleanButton
            //
            addBooleanButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBooleanButton.Image = Properties.Resources.RIBBON_ITEM_BOOLEAN_2;
            resources.ApplyResources(addBooleanButton, "addBooleanButton");
            addBooleanButton.Name = "addBooleanButton";
            addBooleanButton.ShowImage = true;
            addBooleanButton.Click += AddBooleanButton_Click;
            //
            // addImageButton
            //
            addImageButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addImageButton.Image = Properties.Resources.RIBBON_ITEM_IMAGE;
            resources.ApplyResources(addImageButton, "addImageButton");
            addImageButton.Name = "addImageButton";
            addImageButton.ShowImage = true;
            addImageButton.Click += AddImageButton_Click;
            //
            // addBarcodeMenu
            //
            addBarcodeMenu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeMenu.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            addBarcodeMenu.Items.Add(addBarcodeEan8Button);
            addBarcodeMenu.Items.Add(addBarcodeEan13Button);
            addBarcodeMenu.Items.Add(addBarcodeCodabarButton);
            addBarcodeMenu.Items.Add(addBarcodeCode39Button);
            addBarcodeMenu.Items.Add(addBarcodeItfButton);
            addBarcodeMenu.Items.Add(addBarcodQrButton);
            addBarcodeMenu.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(addBarcodeMenu, "addBarcodeMenu");
            addBarcodeMenu.Name = "addBarcodeMenu";
            addBarcodeMenu.ShowImage = true;
            //
            // addBarcodeEan8Button
            //
            addBarcodeEan8Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeEan8Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(addBarcodeEan8Button, "addBarcodeEan8Button");
            addBarcodeEan8Button.Name = "addBarcodeEan8Button";
            addBarcodeEan8Button.ShowImage = true;
            addBarcodeEan8Button.Click += AddBarcodeButton_Click;
            //
            // addBarcodeEan13Button
            //
            addBarcodeEan13Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeEan13Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(addBarcodeEan13Button, "addBarcodeEan13Button");
            addBarcodeEan13Button.Name = "addBarcodeEan13Button";
            addBarcodeEan13Button.ShowImage = true;
            addBarcodeEan13Button.Click += AddBarcodeButton_Click;
            //
            // addBarcodeCodabarButton
            //
            addBarcodeCodabarButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeCodabarButton.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(addBarcodeCodabarButton, "addBarcodeCodabarButton");
            addBarcodeCodabarButton.Name = "addBarcodeCodabarButton";
            addBarcodeCodabarButton.ShowImage = true;
            addBarcodeCodabarButton.Click += AddBarcodeButton_Click;
            //
            // addBarcodeCode39Button
            //
            addBarcodeCode39Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeCode39Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(addBarcodeCode39Button, "addBarcodeCode39Button");
            addBarcodeCode39Button.Name = "addBarcodeCode39Button";
            addBarcodeCode39Button.ShowImage = true;
            addBarcodeCode39Button.Click += AddBarcodeButton_Click;
            //
            // addBarcodeItfButton
            //
            addBarcodeItfButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodeItfButton.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(addBarcodeItfButton, "addBarcodeItfButton");
            addBarcodeItfButton.Name = "addBarcodeItfButton";
            addBarcodeItfButton.ShowImage = true;
            addBarcodeItfButton.Click += AddBarcodeButton_Click;
            //
            // addBarcodQrButton
            //
            addBarcodQrButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            addBarcodQrButton.Image = Properties.Resources.RIBBON_ITEM_QR;
            resources.ApplyResources(addBarcodQrButton, "addBarcodQrButton");
            addBarcodQrButton.Name = "addBarcodQrButton";
            addBarcodQrButton.ShowImage = true;
            addBarcodQrButton.Click += AddBarcodeButton_Click;
            //
            // separator3
            //
            separator3.Name = "separator3";
            //
            // editItemButton
            //
            editItemButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            editItemButton.Image = Properties.Resources.RIBBON_ITEM_EDIT;
            resources.ApplyResources(editItemButton, "editItemButton");
            editItemButton.Name = "editItemButton";
            editItemButton.ShowImage = true;
            editItemButton.Click += EditItemButton_Click;
            //
            // separator4
            //
            separator4.Name = "separator4";
            //
            // errorCheckButton
            //
            errorCheckButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            errorCheckButton.Image = Properties.Resources.RIBBON_ITEM_CHECK;
            resources.ApplyResources(errorCheckButton, "errorCheckButton");
            errorCheckButton.Name = "errorCheckButton";
            errorCheckButton.ShowImage = true;
            errorCheckButton.Click += ErrorCheckButton_Click;
            //
            // settingsGroup
            //
            settingsGroup.Items.Add(optionsButton);
            settingsGroup.Items.Add(helpButton);
            settingsGroup.Items.Add(versionButton);
            resources.ApplyResources(settingsGroup, "settingsGroup");
            settingsGroup.Name = "settingsGroup";
            //
            // optionsButton
            //
            optionsButton.Image = Properties.Resources.ICON_MAINMENU_SETTINGS_SMALL;
            resources.ApplyResources(optionsButton, "optionsButton");
            optionsButton.Name = "optionsButton";
            optionsButton.ShowImage = true;
            optionsButton.Click += OptionsButton_Click;
            //
            // helpButton
            //
            helpButton.Image = Properties.Resources.RIBBON_HELP;
            resources.ApplyResources(helpButton, "helpButton");
            helpButton.Name = "helpButton";
            helpButton.ShowImage = true;
            helpButton.Click += HelpButton_Click;
            //
            // versionButton
            //
            versionButton.Image = Properties.Resources.RIBBON_ITEM_VERSION;
            resources.ApplyResources(versionButton, "versionButton");
            versionButton.Name = "versionButton";
            versionButton.ShowImage = true;
            versionButton.Click += VersionButton_Click;
            //
            // ribbonEscapeReplacer
            //
            ribbonEscapeReplacer.Target = this;
            //
            // MainRibbon
            //
            Name = "MainRibbon";
            RibbonType = "Microsoft.Word.Document";
            Tabs.Add(SVFCloudWordTab);
            Load += This_Load;
            SVFCloudWordTab.ResumeLayout(false);
            SVFCloudWordTab.PerformLayout();
            connectGroup.ResumeLayout(false);
            connectGroup.PerformLayout();
            itemsGroup.ResumeLayout(false);
            itemsGroup.PerformLayout();
            settingsGroup.ResumeLayout(false);
            settingsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ribbonEscapeReplacer).EndInit();
            ResumeLayout(false);
        }
    }
}
