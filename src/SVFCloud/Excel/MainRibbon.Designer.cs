namespace SVFCloud.Excel
{
    partial class MainRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components;

        public MainRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainRibbon));
            this.SVFCloudExcelTab = this.Factory.CreateRibbonTab();
            this.connectGroup = this.Factory.CreateRibbonGroup();
            this.loginButton = this.Factory.CreateRibbonButton();
            this.logoutButton = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.selectObjectButton = this.Factory.CreateRibbonButton();
            this.selectFieldButton = this.Factory.CreateRibbonButton();
            this.itemsGroup = this.Factory.CreateRibbonGroup();
            this.addListMenu = this.Factory.CreateRibbonMenu();
            this.addFixedListButton = this.Factory.CreateRibbonButton();
            this.addExpandListButton = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.addTextButton = this.Factory.CreateRibbonButton();
            this.addNumberButton = this.Factory.CreateRibbonButton();
            this.addDateButton = this.Factory.CreateRibbonButton();
            this.addBooleanButton = this.Factory.CreateRibbonButton();
            this.addImageButton = this.Factory.CreateRibbonButton();
            this.addBarcodeMenu = this.Factory.CreateRibbonMenu();
            this.addBarcodeEan8Button = this.Factory.CreateRibbonButton();
            this.addBarcodeEan13Button = this.Factory.CreateRibbonButton();
            this.addBarcodeCodabarButton = this.Factory.CreateRibbonButton();
            this.addBarcodeCode39Button = this.Factory.CreateRibbonButton();
            this.addBarcodeItfButton = this.Factory.CreateRibbonButton();
            this.addBarcodQrButton = this.Factory.CreateRibbonButton();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.addFormButton = this.Factory.CreateRibbonButton();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.editItemButton = this.Factory.CreateRibbonButton();
            this.separator5 = this.Factory.CreateRibbonSeparator();
            this.errorCheckButton = this.Factory.CreateRibbonButton();
            this.settingsGroup = this.Factory.CreateRibbonGroup();
            this.optionsButton = this.Factory.CreateRibbonButton();
            this.helpButton = this.Factory.CreateRibbonButton();
            this.versionButton = this.Factory.CreateRibbonButton();
            this.ribbonEscapeReplacer = new DraveNix.Utilities.Office.Tools.Ribbon.RibbonEscapeReplacer(this.components);
            this.SVFCloudExcelTab.SuspendLayout();
            this.connectGroup.SuspendLayout();
            this.itemsGroup.SuspendLayout();
            this.settingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonEscapeReplacer)).BeginInit();
            this.SuspendLayout();

            this.SVFCloudExcelTab.Groups.Add(this.connectGroup);
            this.SVFCloudExcelTab.Groups.Add(this.itemsGroup);
            this.SVFCloudExcelTab.Groups.Add(this.settingsGroup);
            resources.ApplyResources(this.SVFCloudExcelTab, "SVFCloudExcelTab");
            this.SVFCloudExcelTab.Name = "SVFCloudExcelTab";

            this.connectGroup.Items.Add(this.loginButton);
            this.connectGroup.Items.Add(this.logoutButton);
            this.connectGroup.Items.Add(this.separator1);
            this.connectGroup.Items.Add(this.selectObjectButton);
            this.connectGroup.Items.Add(this.selectFieldButton);
            resources.ApplyResources(this.connectGroup, "connectGroup");
            this.connectGroup.Name = "connectGroup";

            this.loginButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.loginButton.Image = Properties.Resources.ICON_MAINMENU_CONNECT;
            resources.ApplyResources(this.loginButton, "loginButton");
            this.loginButton.Name = "loginButton";
            this.loginButton.ShowImage = true;
            this.loginButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LoginButton_Click);

            this.logoutButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.logoutButton.Image = Properties.Resources.ICON_MAINMENU_DISCONNECT;
            resources.ApplyResources(this.logoutButton, "logoutButton");
            this.logoutButton.Name = "logoutButton";
            this.logoutButton.ShowImage = true;
            this.logoutButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LogoutButton_Click);

            this.separator1.Name = "separator1";

            this.selectObjectButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.selectObjectButton.Image = Properties.Resources.RIBBON_SET_SOBJECT;
            resources.ApplyResources(this.selectObjectButton, "selectObjectButton");
            this.selectObjectButton.Name = "selectObjectButton";
            this.selectObjectButton.ShowImage = true;
            this.selectObjectButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SelectObjectButton_Click);

            this.selectFieldButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.selectFieldButton.Image = Properties.Resources.ICON_MAINMENU_DL;
            resources.ApplyResources(this.selectFieldButton, "selectFieldButton");
            this.selectFieldButton.Name = "selectFieldButton";
            this.selectFieldButton.ShowImage = true;
            this.selectFieldButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SelectFieldButton_Click);

            this.itemsGroup.Items.Add(this.addListMenu);
            this.itemsGroup.Items.Add(this.separator2);
            this.itemsGroup.Items.Add(this.addTextButton);
            this.itemsGroup.Items.Add(this.addNumberButton);
            this.itemsGroup.Items.Add(this.addDateButton);
            this.itemsGroup.Items.Add(this.addBooleanButton);
            this.itemsGroup.Items.Add(this.addImageButton);
            this.itemsGroup.Items.Add(this.addBarcodeMenu);
            this.itemsGroup.Items.Add(this.separator3);
            this.itemsGroup.Items.Add(this.addFormButton);
            this.itemsGroup.Items.Add(this.separator4);
            this.itemsGroup.Items.Add(this.editItemButton);
            this.itemsGroup.Items.Add(this.separator5);
            this.itemsGroup.Items.Add(this.errorCheckButton);
            resources.ApplyResources(this.itemsGroup, "itemsGroup");
            this.itemsGroup.Name = "itemsGroup";

            this.addListMenu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addListMenu.Image = Properties.Resources.RIBBON_ITEM_LIST;
            this.addListMenu.Items.Add(this.addFixedListButton);
            this.addListMenu.Items.Add(this.addExpandListButton);
            this.addListMenu.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.addListMenu, "addListMenu");
            this.addListMenu.Name = "addListMenu";
            this.addListMenu.ShowImage = true;

            this.addFixedListButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addFixedListButton.Image = Properties.Resources.RIBBON_ITEM_LIST;
            resources.ApplyResources(this.addFixedListButton, "addFixedListButton");
            this.addFixedListButton.Name = "addFixedListButton";
            this.addFixedListButton.ShowImage = true;
            this.addFixedListButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddFixedListButton_Click);

            this.addExpandListButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addExpandListButton.Image = Properties.Resources.RIBBON_ITEM_LIST;
            resources.ApplyResources(this.addExpandListButton, "addExpandListButton");
            this.addExpandListButton.Name = "addExpandListButton";
            this.addExpandListButton.ShowImage = true;
            this.addExpandListButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddExpandListButton_Click);

            this.separator2.Name = "separator2";

            this.addTextButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addTextButton.Image = Properties.Resources.RIBBON_ITEM_TEXT;
            resources.ApplyResources(this.addTextButton, "addTextButton");
            this.addTextButton.Name = "addTextButton";
            this.addTextButton.ShowImage = true;
            this.addTextButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddTextButton_Click);

            this.addNumberButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addNumberButton.Image = Properties.Resources.RIBBON_ITEM_NUMBER;
            resources.ApplyResources(this.addNumberButton, "addNumberButton");
            this.addNumberButton.Name = "addNumberButton";
            this.addNumberButton.ShowImage = true;
            this.addNumberButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddNumberButton_Click);

            this.addDateButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addDateButton.Image = Properties.Resources.RIBBON_ITEM_DATE;
            resources.ApplyResources(this.addDateButton, "addDateButton");
            this.addDateButton.Name = "addDateButton";
            this.addDateButton.ShowImage = true;
            this.addDateButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddDateButton_Click);

            this.addBooleanButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBooleanButton.Image = Properties.Resources.RIBBON_ITEM_BOOLEAN_2;
            resources.ApplyResources(this.addBooleanButton, "addBooleanButton");
            this.addBooleanButton.Name = "addBooleanButton";
            this.addBooleanButton.ShowImage = true;
            this.addBooleanButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBooleanButton_Click);

            this.addImageButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addImageButton.Image = Properties.Resources.RIBBON_ITEM_IMAGE;
            resources.ApplyResources(this.addImageButton, "addImageButton");
            this.addImageButton.Name = "addImageButton";
            this.addImageButton.ShowImage = true;
            this.addImageButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddImageButton_Click);

            this.addBarcodeMenu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeMenu.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            this.addBarcodeMenu.Items.Add(this.addBarcodeEan8Button);
            this.addBarcodeMenu.Items.Add(this.addBarcodeEan13Button);
            this.addBarcodeMenu.Items.Add(this.addBarcodeCodabarButton);
            this.addBarcodeMenu.Items.Add(this.addBarcodeCode39Button);
            this.addBarcodeMenu.Items.Add(this.addBarcodeItfButton);
            this.addBarcodeMenu.Items.Add(this.addBarcodQrButton);
            this.addBarcodeMenu.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.addBarcodeMenu, "addBarcodeMenu");
            this.addBarcodeMenu.Name = "addBarcodeMenu";
            this.addBarcodeMenu.ShowImage = true;

            this.addBarcodeEan8Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeEan8Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(this.addBarcodeEan8Button, "addBarcodeEan8Button");
            this.addBarcodeEan8Button.Name = "addBarcodeEan8Button";
            this.addBarcodeEan8Button.ShowImage = true;
            this.addBarcodeEan8Button.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodeEan8Button_Click);

            this.addBarcodeEan13Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeEan13Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(this.addBarcodeEan13Button, "addBarcodeEan13Button");
            this.addBarcodeEan13Button.Name = "addBarcodeEan13Button";
            this.addBarcodeEan13Button.ShowImage = true;
            this.addBarcodeEan13Button.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodeEan13Button_Click);

            this.addBarcodeCodabarButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeCodabarButton.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(this.addBarcodeCodabarButton, "addBarcodeCodabarButton");
            this.addBarcodeCodabarButton.Name = "addBarcodeCodabarButton";
            this.addBarcodeCodabarButton.ShowImage = true;
            this.addBarcodeCodabarButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodeCodabarButton_Click);

            this.addBarcodeCode39Button.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeCode39Button.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(this.addBarcodeCode39Button, "addBarcodeCode39Button");
            this.addBarcodeCode39Button.Name = "addBarcodeCode39Button";
            this.addBarcodeCode39Button.ShowImage = true;
            this.addBarcodeCode39Button.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodeCode39Button_Click);

            this.addBarcodeItfButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodeItfButton.Image = Properties.Resources.RIBBON_ITEM_BARCODE;
            resources.ApplyResources(this.addBarcodeItfButton, "addBarcodeItfButton");
            this.addBarcodeItfButton.Name = "addBarcodeItfButton";
            this.addBarcodeItfButton.ShowImage = true;
            this.addBarcodeItfButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodeItfButton_Click);

            this.addBarcodQrButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addBarcodQrButton.Image = Properties.Resources.RIBBON_ITEM_QR;
            resources.ApplyResources(this.addBarcodQrButton, "addBarcodQrButton");
            this.addBarcodQrButton.Name = "addBarcodQrButton";
            this.addBarcodQrButton.ShowImage = true;
            this.addBarcodQrButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddBarcodQrButton_Click);

            this.separator3.Name = "separator3";

            this.addFormButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.addFormButton.Image = Properties.Resources.RIBBON_ITEM_FORM;
            resources.ApplyResources(this.addFormButton, "addFormButton");
            this.addFormButton.Name = "addFormButton";
            this.addFormButton.ShowImage = true;
            this.addFormButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddFormButton_Click);

            this.separator4.Name = "separator4";

            this.editItemButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.editItemButton.Image = Properties.Resources.RIBBON_ITEM_EDIT;
            resources.ApplyResources(this.editItemButton, "editItemButton");
            this.editItemButton.Name = "editItemButton";
            this.editItemButton.ShowImage = true;
            this.editItemButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.EditItemButton_Click);

            this.separator5.Name = "separator5";

            this.errorCheckButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.errorCheckButton.Image = Properties.Resources.RIBBON_ITEM_CHECK;
            resources.ApplyResources(this.errorCheckButton, "errorCheckButton");
            this.errorCheckButton.Name = "errorCheckButton";
            this.errorCheckButton.ShowImage = true;
            this.errorCheckButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ErrorCheckButton_Click);

            this.settingsGroup.Items.Add(this.optionsButton);
            this.settingsGroup.Items.Add(this.helpButton);
            this.settingsGroup.Items.Add(this.versionButton);
            resources.ApplyResources(this.settingsGroup, "settingsGroup");
            this.settingsGroup.Name = "settingsGroup";

            this.optionsButton.Image = Properties.Resources.ICON_MAINMENU_SETTINGS_SMALL;
            resources.ApplyResources(this.optionsButton, "optionsButton");
            this.optionsButton.Name = "optionsButton";
            this.optionsButton.ShowImage = true;
            this.optionsButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OptionsButton_Click);

            this.helpButton.Image = Properties.Resources.RIBBON_HELP;
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.ShowImage = true;
            this.helpButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.HelpButton_Click);

            this.versionButton.Image = Properties.Resources.RIBBON_ITEM_VERSION;
            resources.ApplyResources(this.versionButton, "versionButton");
            this.versionButton.Name = "versionButton";
            this.versionButton.ShowImage = true;
            this.versionButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.VersionButton_Click);

            this.ribbonEscapeReplacer.Target = this;

            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.SVFCloudExcelTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.This_Load);
            this.SVFCloudExcelTab.ResumeLayout(false);
            this.SVFCloudExcelTab.PerformLayout();
            this.connectGroup.ResumeLayout(false);
            this.connectGroup.PerformLayout();
            this.itemsGroup.ResumeLayout(false);
            this.itemsGroup.PerformLayout();
            this.settingsGroup.ResumeLayout(false);
            this.settingsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonEscapeReplacer)).EndInit();
            this.ResumeLayout(false);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonGroup settingsGroup;
        private DraveNix.Utilities.Office.Tools.Ribbon.RibbonEscapeReplacer ribbonEscapeReplacer;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup connectGroup;
        private Microsoft.Office.Tools.Ribbon.RibbonTab SVFCloudExcelTab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup itemsGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator5;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton loginButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton logoutButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton selectObjectButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton selectFieldButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addFixedListButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addExpandListButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addTextButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addNumberButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addDateButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBooleanButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addImageButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodeEan8Button;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodeEan13Button;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodeCodabarButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodeCode39Button;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodeItfButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addBarcodQrButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addFormButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton editItemButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton errorCheckButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton optionsButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton helpButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton versionButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu addListMenu;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu addBarcodeMenu;
    }
}
