namespace SVFCloud.Excel.Windows.Forms
{
	partial class SettingForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.SettingtabControl = new System.Windows.Forms.TabControl();
			this.svfCloudAccountPage = new System.Windows.Forms.TabPage();
			this.svfCloudAccountPanel = new System.Windows.Forms.TableLayoutPanel();
			this.svfCloudUrlLabel = new System.Windows.Forms.Label();
			this.svfCloudUrlText = new System.Windows.Forms.TextBox();
			this.svfCloudTenantIdLabel = new System.Windows.Forms.Label();
			this.svfCloudTenantIdText = new System.Windows.Forms.TextBox();
			this.svfCloudIdLabel = new System.Windows.Forms.Label();
			this.svfCloudIdText = new System.Windows.Forms.TextBox();
			this.svfCloudPasswordLabel = new System.Windows.Forms.Label();
			this.svfCloudPasswordText = new System.Windows.Forms.TextBox();
			this.saveOnActivationSuccessCheck = new System.Windows.Forms.CheckBox();
			this.salesforceLoginPage = new System.Windows.Forms.TabPage();
			this.salesforceLoginPanel = new System.Windows.Forms.TableLayoutPanel();
			this.soapLoginRadio = new System.Windows.Forms.RadioButton();
			this.soapLoginPanel = new System.Windows.Forms.TableLayoutPanel();
			this.sandboxCheck = new System.Windows.Forms.CheckBox();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.userNameText = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordText = new System.Windows.Forms.TextBox();
			this.securityTokenLabel = new System.Windows.Forms.Label();
			this.securityTokenText = new System.Windows.Forms.TextBox();
			this.saveOnLoginSuccessCheck = new System.Windows.Forms.CheckBox();
			this.browserLoginRadio = new System.Windows.Forms.RadioButton();
			this.browserLoginPanel = new System.Windows.Forms.TableLayoutPanel();
			this.externalBrowserLoginCheck = new System.Windows.Forms.CheckBox();
			this.customDomainCheck = new System.Windows.Forms.CheckBox();
			this.customDomainPanel = new System.Windows.Forms.TableLayoutPanel();
			this.customDomainLabel = new System.Windows.Forms.Label();
			this.customDomainText = new System.Windows.Forms.TextBox();
			this.proxyPage = new System.Windows.Forms.TabPage();
			this.proxyPanel = new System.Windows.Forms.TableLayoutPanel();
			this.useDefaultProxyCheck = new System.Windows.Forms.CheckBox();
			this.credentialPanel = new System.Windows.Forms.TableLayoutPanel();
			this.proxyAuthCheck = new System.Windows.Forms.CheckBox();
			this.proxyAuthPanel = new System.Windows.Forms.TableLayoutPanel();
			this.proxyUserLabel = new System.Windows.Forms.Label();
			this.proxyUserText = new System.Windows.Forms.TextBox();
			this.proxyPasswordLabel = new System.Windows.Forms.Label();
			this.proxyPasswordText = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.SettingtabControl.SuspendLayout();
			this.svfCloudAccountPage.SuspendLayout();
			this.svfCloudAccountPanel.SuspendLayout();
			this.salesforceLoginPage.SuspendLayout();
			this.salesforceLoginPanel.SuspendLayout();
			this.soapLoginPanel.SuspendLayout();
			this.browserLoginPanel.SuspendLayout();
			this.customDomainPanel.SuspendLayout();
			this.proxyPage.SuspendLayout();
			this.proxyPanel.SuspendLayout();
			this.credentialPanel.SuspendLayout();
			this.proxyAuthPanel.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.SettingtabControl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel7, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// SettingtabControl
			// 
			this.SettingtabControl.Controls.Add(this.svfCloudAccountPage);
			this.SettingtabControl.Controls.Add(this.salesforceLoginPage);
			this.SettingtabControl.Controls.Add(this.proxyPage);
			resources.ApplyResources(this.SettingtabControl, "SettingtabControl");
			this.SettingtabControl.Name = "SettingtabControl";
			this.SettingtabControl.SelectedIndex = 0;
			// 
			// svfCloudAccountPage
			// 
			this.svfCloudAccountPage.Controls.Add(this.svfCloudAccountPanel);
			resources.ApplyResources(this.svfCloudAccountPage, "svfCloudAccountPage");
			this.svfCloudAccountPage.Name = "svfCloudAccountPage";
			this.svfCloudAccountPage.UseVisualStyleBackColor = true;
			// 
			// svfCloudAccountPanel
			// 
			resources.ApplyResources(this.svfCloudAccountPanel, "svfCloudAccountPanel");
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudUrlLabel, 0, 0);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudUrlText, 1, 0);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudTenantIdLabel, 0, 1);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudTenantIdText, 1, 1);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudIdLabel, 0, 2);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudIdText, 1, 2);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudPasswordLabel, 0, 4);
			this.svfCloudAccountPanel.Controls.Add(this.svfCloudPasswordText, 1, 4);
			this.svfCloudAccountPanel.Controls.Add(this.saveOnActivationSuccessCheck, 1, 5);
			this.svfCloudAccountPanel.Name = "svfCloudAccountPanel";
			// 
			// svfCloudUrlLabel
			// 
			resources.ApplyResources(this.svfCloudUrlLabel, "svfCloudUrlLabel");
			this.svfCloudUrlLabel.Name = "svfCloudUrlLabel";
			// 
			// svfCloudUrlText
			// 
			resources.ApplyResources(this.svfCloudUrlText, "svfCloudUrlText");
			this.svfCloudUrlText.Name = "svfCloudUrlText";
			this.svfCloudUrlText.TextChanged += new System.EventHandler(this.SvfCloudUrlText_TextChanged);
			this.svfCloudUrlText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SvfCloudUrlText_KeyDown);
			// 
			// svfCloudTenantIdLabel
			// 
			resources.ApplyResources(this.svfCloudTenantIdLabel, "svfCloudTenantIdLabel");
			this.svfCloudTenantIdLabel.Name = "svfCloudTenantIdLabel";
			// 
			// svfCloudTenantIdText
			// 
			resources.ApplyResources(this.svfCloudTenantIdText, "svfCloudTenantIdText");
			this.svfCloudTenantIdText.Name = "svfCloudTenantIdText";
			// 
			// svfCloudIdLabel
			// 
			resources.ApplyResources(this.svfCloudIdLabel, "svfCloudIdLabel");
			this.svfCloudIdLabel.Name = "svfCloudIdLabel";
			// 
			// svfCloudIdText
			// 
			resources.ApplyResources(this.svfCloudIdText, "svfCloudIdText");
			this.svfCloudIdText.Name = "svfCloudIdText";
			// 
			// svfCloudPasswordLabel
			// 
			resources.ApplyResources(this.svfCloudPasswordLabel, "svfCloudPasswordLabel");
			this.svfCloudPasswordLabel.Name = "svfCloudPasswordLabel";
			// 
			// svfCloudPasswordText
			// 
			resources.ApplyResources(this.svfCloudPasswordText, "svfCloudPasswordText");
			this.svfCloudPasswordText.Name = "svfCloudPasswordText";
			this.svfCloudPasswordText.UseSystemPasswordChar = true;
			// 
			// saveOnActivationSuccessCheck
			// 
			resources.ApplyResources(this.saveOnActivationSuccessCheck, "saveOnActivationSuccessCheck");
			this.saveOnActivationSuccessCheck.Name = "saveOnActivationSuccessCheck";
			this.saveOnActivationSuccessCheck.UseVisualStyleBackColor = true;
			// 
			// salesforceLoginPage
			// 
			this.salesforceLoginPage.Controls.Add(this.salesforceLoginPanel);
			resources.ApplyResources(this.salesforceLoginPage, "salesforceLoginPage");
			this.salesforceLoginPage.Name = "salesforceLoginPage";
			this.salesforceLoginPage.UseVisualStyleBackColor = true;
			// 
			// salesforceLoginPanel
			// 
			resources.ApplyResources(this.salesforceLoginPanel, "salesforceLoginPanel");
			this.salesforceLoginPanel.Controls.Add(this.soapLoginRadio, 0, 0);
			this.salesforceLoginPanel.Controls.Add(this.soapLoginPanel, 0, 1);
			this.salesforceLoginPanel.Controls.Add(this.browserLoginRadio, 0, 2);
			this.salesforceLoginPanel.Controls.Add(this.browserLoginPanel, 0, 3);
			this.salesforceLoginPanel.Name = "salesforceLoginPanel";
			// 
			// soapLoginRadio
			// 
			resources.ApplyResources(this.soapLoginRadio, "soapLoginRadio");
			this.soapLoginRadio.Name = "soapLoginRadio";
			this.soapLoginRadio.TabStop = true;
			this.soapLoginRadio.UseVisualStyleBackColor = true;
			this.soapLoginRadio.CheckedChanged += new System.EventHandler(this.SoapLoginRadio_CheckedChanged);
			// 
			// soapLoginPanel
			// 
			resources.ApplyResources(this.soapLoginPanel, "soapLoginPanel");
			this.soapLoginPanel.Controls.Add(this.sandboxCheck, 1, 0);
			this.soapLoginPanel.Controls.Add(this.userNameLabel, 0, 1);
			this.soapLoginPanel.Controls.Add(this.userNameText, 1, 1);
			this.soapLoginPanel.Controls.Add(this.passwordLabel, 0, 2);
			this.soapLoginPanel.Controls.Add(this.passwordText, 1, 2);
			this.soapLoginPanel.Controls.Add(this.securityTokenLabel, 0, 3);
			this.soapLoginPanel.Controls.Add(this.securityTokenText, 1, 3);
			this.soapLoginPanel.Controls.Add(this.saveOnLoginSuccessCheck, 1, 4);
			this.soapLoginPanel.Name = "soapLoginPanel";
			// 
			// sandboxCheck
			// 
			resources.ApplyResources(this.sandboxCheck, "sandboxCheck");
			this.sandboxCheck.Name = "sandboxCheck";
			this.sandboxCheck.UseVisualStyleBackColor = true;
			// 
			// userNameLabel
			// 
			resources.ApplyResources(this.userNameLabel, "userNameLabel");
			this.userNameLabel.Name = "userNameLabel";
			// 
			// userNameText
			// 
			resources.ApplyResources(this.userNameText, "userNameText");
			this.userNameText.Name = "userNameText";
			// 
			// passwordLabel
			// 
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Name = "passwordLabel";
			// 
			// passwordText
			// 
			resources.ApplyResources(this.passwordText, "passwordText");
			this.passwordText.Name = "passwordText";
			this.passwordText.UseSystemPasswordChar = true;
			// 
			// securityTokenLabel
			// 
			resources.ApplyResources(this.securityTokenLabel, "securityTokenLabel");
			this.securityTokenLabel.Name = "securityTokenLabel";
			// 
			// securityTokenText
			// 
			resources.ApplyResources(this.securityTokenText, "securityTokenText");
			this.securityTokenText.Name = "securityTokenText";
			this.securityTokenText.UseSystemPasswordChar = true;
			// 
			// saveOnLoginSuccessCheck
			// 
			resources.ApplyResources(this.saveOnLoginSuccessCheck, "saveOnLoginSuccessCheck");
			this.saveOnLoginSuccessCheck.Name = "saveOnLoginSuccessCheck";
			this.saveOnLoginSuccessCheck.UseVisualStyleBackColor = true;
			// 
			// browserLoginRadio
			// 
			resources.ApplyResources(this.browserLoginRadio, "browserLoginRadio");
			this.browserLoginRadio.Name = "browserLoginRadio";
			this.browserLoginRadio.TabStop = true;
			this.browserLoginRadio.UseVisualStyleBackColor = true;
			this.browserLoginRadio.CheckedChanged += new System.EventHandler(this.BrowserLoginRadio_CheckedChanged);
			// 
			// browserLoginPanel
			// 
			resources.ApplyResources(this.browserLoginPanel, "browserLoginPanel");
			this.browserLoginPanel.Controls.Add(this.externalBrowserLoginCheck, 0, 0);
			this.browserLoginPanel.Controls.Add(this.customDomainCheck, 0, 1);
			this.browserLoginPanel.Controls.Add(this.customDomainPanel, 0, 2);
			this.browserLoginPanel.Name = "browserLoginPanel";
			// 
			// externalBrowserLoginCheck
			// 
			resources.ApplyResources(this.externalBrowserLoginCheck, "externalBrowserLoginCheck");
			this.externalBrowserLoginCheck.Name = "externalBrowserLoginCheck";
			this.externalBrowserLoginCheck.UseVisualStyleBackColor = true;
			// 
			// customDomainCheck
			// 
			resources.ApplyResources(this.customDomainCheck, "customDomainCheck");
			this.customDomainCheck.Name = "customDomainCheck";
			this.customDomainCheck.UseVisualStyleBackColor = true;
			this.customDomainCheck.CheckStateChanged += new System.EventHandler(this.CustomDomainCheck_CheckStateChanged);
			// 
			// customDomainPanel
			// 
			resources.ApplyResources(this.customDomainPanel, "customDomainPanel");
			this.customDomainPanel.Controls.Add(this.customDomainLabel, 0, 0);
			this.customDomainPanel.Controls.Add(this.customDomainText, 1, 0);
			this.customDomainPanel.Name = "customDomainPanel";
			// 
			// customDomainLabel
			// 
			resources.ApplyResources(this.customDomainLabel, "customDomainLabel");
			this.customDomainLabel.Name = "customDomainLabel";
			// 
			// customDomainText
			// 
			resources.ApplyResources(this.customDomainText, "customDomainText");
			this.customDomainText.Name = "customDomainText";
			// 
			// proxyPage
			// 
			this.proxyPage.Controls.Add(this.proxyPanel);
			resources.ApplyResources(this.proxyPage, "proxyPage");
			this.proxyPage.Name = "proxyPage";
			this.proxyPage.UseVisualStyleBackColor = true;
			// 
			// proxyPanel
			// 
			resources.ApplyResources(this.proxyPanel, "proxyPanel");
			this.proxyPanel.Controls.Add(this.useDefaultProxyCheck, 0, 0);
			this.proxyPanel.Controls.Add(this.credentialPanel, 0, 1);
			this.proxyPanel.Name = "proxyPanel";
			// 
			// useDefaultProxyCheck
			// 
			resources.ApplyResources(this.useDefaultProxyCheck, "useDefaultProxyCheck");
			this.useDefaultProxyCheck.Name = "useDefaultProxyCheck";
			this.useDefaultProxyCheck.UseVisualStyleBackColor = true;
			this.useDefaultProxyCheck.CheckedChanged += new System.EventHandler(this.UseDefaultProxyCheck_CheckedChanged);
			// 
			// credentialPanel
			// 
			resources.ApplyResources(this.credentialPanel, "credentialPanel");
			this.credentialPanel.Controls.Add(this.proxyAuthCheck, 0, 0);
			this.credentialPanel.Controls.Add(this.proxyAuthPanel, 0, 1);
			this.credentialPanel.Name = "credentialPanel";
			// 
			// proxyAuthCheck
			// 
			resources.ApplyResources(this.proxyAuthCheck, "proxyAuthCheck");
			this.proxyAuthCheck.Name = "proxyAuthCheck";
			this.proxyAuthCheck.UseVisualStyleBackColor = true;
			this.proxyAuthCheck.CheckedChanged += new System.EventHandler(this.ProxyAuthCheck_CheckedChanged);
			// 
			// proxyAuthPanel
			// 
			resources.ApplyResources(this.proxyAuthPanel, "proxyAuthPanel");
			this.proxyAuthPanel.Controls.Add(this.proxyUserLabel, 0, 0);
			this.proxyAuthPanel.Controls.Add(this.proxyUserText, 1, 0);
			this.proxyAuthPanel.Controls.Add(this.proxyPasswordLabel, 0, 1);
			this.proxyAuthPanel.Controls.Add(this.proxyPasswordText, 1, 1);
			this.proxyAuthPanel.Name = "proxyAuthPanel";
			// 
			// proxyUserLabel
			// 
			resources.ApplyResources(this.proxyUserLabel, "proxyUserLabel");
			this.proxyUserLabel.Name = "proxyUserLabel";
			// 
			// proxyUserText
			// 
			resources.ApplyResources(this.proxyUserText, "proxyUserText");
			this.proxyUserText.Name = "proxyUserText";
			// 
			// proxyPasswordLabel
			// 
			resources.ApplyResources(this.proxyPasswordLabel, "proxyPasswordLabel");
			this.proxyPasswordLabel.Name = "proxyPasswordLabel";
			// 
			// proxyPasswordText
			// 
			resources.ApplyResources(this.proxyPasswordText, "proxyPasswordText");
			this.proxyPasswordText.Name = "proxyPasswordText";
			this.proxyPasswordText.UseSystemPasswordChar = true;
			// 
			// tableLayoutPanel7
			// 
			resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
			this.tableLayoutPanel7.Controls.Add(this.okButton, 1, 0);
			this.tableLayoutPanel7.Controls.Add(this.cancelButton, 2, 0);
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.AcceptClick += new System.EventHandler<DraveNix.Utilities.Windows.Forms.ControlCancelEventArgs>(this.OkButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// SettingForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.This_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.SettingtabControl.ResumeLayout(false);
			this.svfCloudAccountPage.ResumeLayout(false);
			this.svfCloudAccountPage.PerformLayout();
			this.svfCloudAccountPanel.ResumeLayout(false);
			this.svfCloudAccountPanel.PerformLayout();
			this.salesforceLoginPage.ResumeLayout(false);
			this.salesforceLoginPage.PerformLayout();
			this.salesforceLoginPanel.ResumeLayout(false);
			this.salesforceLoginPanel.PerformLayout();
			this.soapLoginPanel.ResumeLayout(false);
			this.soapLoginPanel.PerformLayout();
			this.browserLoginPanel.ResumeLayout(false);
			this.browserLoginPanel.PerformLayout();
			this.customDomainPanel.ResumeLayout(false);
			this.customDomainPanel.PerformLayout();
			this.proxyPage.ResumeLayout(false);
			this.proxyPage.PerformLayout();
			this.proxyPanel.ResumeLayout(false);
			this.proxyPanel.PerformLayout();
			this.credentialPanel.ResumeLayout(false);
			this.credentialPanel.PerformLayout();
			this.proxyAuthPanel.ResumeLayout(false);
			this.proxyAuthPanel.PerformLayout();
			this.tableLayoutPanel7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TabControl SettingtabControl;
		private System.Windows.Forms.TabPage salesforceLoginPage;
		private System.Windows.Forms.TabPage proxyPage;
		private System.Windows.Forms.TableLayoutPanel soapLoginPanel;
		private System.Windows.Forms.TextBox securityTokenText;
		private System.Windows.Forms.CheckBox sandboxCheck;
		private System.Windows.Forms.TextBox userNameText;
		private System.Windows.Forms.TextBox passwordText;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label securityTokenLabel;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.CheckBox proxyAuthCheck;
		private System.Windows.Forms.CheckBox useDefaultProxyCheck;
		private System.Windows.Forms.TabPage svfCloudAccountPage;
		private System.Windows.Forms.TableLayoutPanel svfCloudAccountPanel;
		private System.Windows.Forms.TextBox svfCloudTenantIdText;
		private System.Windows.Forms.TextBox svfCloudPasswordText;
		private System.Windows.Forms.Label svfCloudIdLabel;
		private System.Windows.Forms.Label svfCloudTenantIdLabel;
		private System.Windows.Forms.Label svfCloudUrlLabel;
		private System.Windows.Forms.TextBox svfCloudUrlText;
		private System.Windows.Forms.Label svfCloudPasswordLabel;
		private System.Windows.Forms.TextBox svfCloudIdText;
		private System.Windows.Forms.CheckBox saveOnLoginSuccessCheck;
		private System.Windows.Forms.CheckBox saveOnActivationSuccessCheck;
		private System.Windows.Forms.TableLayoutPanel credentialPanel;
		private System.Windows.Forms.TableLayoutPanel salesforceLoginPanel;
		private System.Windows.Forms.RadioButton soapLoginRadio;
		private System.Windows.Forms.RadioButton browserLoginRadio;
		private System.Windows.Forms.TableLayoutPanel browserLoginPanel;
		private System.Windows.Forms.CheckBox externalBrowserLoginCheck;
		private System.Windows.Forms.CheckBox customDomainCheck;
		private System.Windows.Forms.TableLayoutPanel customDomainPanel;
		private System.Windows.Forms.Label customDomainLabel;
		private System.Windows.Forms.TextBox customDomainText;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private System.Windows.Forms.TableLayoutPanel proxyPanel;
		private System.Windows.Forms.TableLayoutPanel proxyAuthPanel;
		private System.Windows.Forms.Label proxyUserLabel;
		private System.Windows.Forms.TextBox proxyPasswordText;
		private System.Windows.Forms.Label proxyPasswordLabel;
		private System.Windows.Forms.TextBox proxyUserText;
	}
}
