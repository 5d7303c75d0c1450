/*
 * Edits application settings on three tabs: the SVF Cloud account, the Salesforce login method and
 * the proxy. On Load the values are copied from Settings into the controls. The OK accept handler
 * copies them back and persists them with Settings.Save, while Cancel saves nothing. Each Update
 * method sets a panel's Enabled from a radio button or check box, and the change handlers call
 * them so dependent inputs follow the choice. The caller sets Settings, MessageBoxService and
 * IsSalesforceLoggedIn before the form loads.
 */
using System;
using System.Windows.Forms;

using SVFCloud.UI;
using SVFCloud.Web.Configuration;

namespace SVFCloud.Excel.Windows.Forms
{
	public partial class SettingForm : FaviconForm
	{
		public IMessageBoxService MessageBoxService { get; set; }
		/// <summary>
		/// Must be set before the form loads, because This_Load reads every value from it and OK
		/// writes back to it.
		/// </summary>
		internal SCRG.Properties.Settings Settings { get; set; }
		/// <summary>
		/// When true, the whole Salesforce login panel is disabled and SaveSalesforceLoginSettings
		/// returns without writing anything.
		/// </summary>
		public bool IsSalesforceLoggedIn { get; set; }

		public SettingForm()
		{
			InitializeComponent();
		}

		#region 設定のロード・セーブ
		private void LoadSettings()
		{
			LoadSvfCloudAccountSettings();
			LoadSalesforceLoginSettings();
			LoadProxySettings();
		}

		private void SaveSettings()
		{
			SaveSvfCloudAccountSettings();
			SaveSalesforceLoginSettings();
			SaveProxySettings();

			// The single persistence point: the Save methods above only assign properties, so
			// nothing is stored unless this call runs.
			Settings.Save();
		}
		#endregion
		#region SVF Cloudアカウント設定
		private void LoadSvfCloudAccountSettings()
		{
			// An empty stored URL shows the default URL instead, so the box starts filled on first
			// use.
			svfCloudUrlText.Text = string.IsNullOrEmpty(Settings.SVF_CLOUD_ADMIN_PAGE_URL) ? Settings.SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL : Settings.SVF_CLOUD_ADMIN_PAGE_URL;
			svfCloudTenantIdText.Text = Settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID;
			svfCloudIdText.Text = Settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME;
			svfCloudPasswordText.Text = Settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD;
			saveOnActivationSuccessCheck.Checked = Settings.SAVE_ON_ACTIVATION_SUCCESS;
		}

		private void SaveSvfCloudAccountSettings()
		{
			Settings.SVF_CLOUD_ADMIN_PAGE_URL = svfCloudUrlText.Text.Trim(); // 認証情報の一つなので、前後の空白を削除する
			Settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID = svfCloudTenantIdText.Text.Trim(); // 認証情報の一つなので、前後の空白を削除する
			Settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME = svfCloudIdText.Text.Trim(); // 認証情報の一つなので、前後の空白を削除する
			Settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD = svfCloudPasswordText.Text.Trim(); // 認証情報の一つなので、前後の空白を削除する
			Settings.SAVE_ON_ACTIVATION_SUCCESS = saveOnActivationSuccessCheck.Checked;
		}
		#endregion
		#region Salesforceアカウント設定
		private void UpdateSalesforceLogin()
		{
			salesforceLoginPanel.Enabled = !IsSalesforceLoggedIn;

			UpdateSoapLogin();
			UpdateBrowserLogin();
		}

		private void UpdateSoapLogin()
		{
			soapLoginPanel.Enabled = soapLoginRadio.Checked;
		}

		private void UpdateBrowserLogin()
		{
			browserLoginPanel.Enabled = browserLoginRadio.Checked;

			UpdateCustomDomain();
		}

		private void UpdateCustomDomain()
		{
			customDomainPanel.Enabled = customDomainCheck.Checked;
		}

		private void LoadSalesforceLoginSettings()
		{
			// Both radios are set from one flag so exactly one is checked; their CheckedChanged
			// handlers fire during this load.
			soapLoginRadio.Checked = Settings.SFDC_USE_SOAP_LOGIN;
			sandboxCheck.Checked = Settings.USE_SANDBOX;
			userNameText.Text = Settings.SFDC_USER_NAME;
			passwordText.Text = Settings.SFDC_PASSWORD;
			securityTokenText.Text = Settings.SFDC_SECURITY_TOKEN;
			saveOnLoginSuccessCheck.Checked = Settings.SAVE_ON_LOGIN_SUCCESS;

			browserLoginRadio.Checked = !Settings.SFDC_USE_SOAP_LOGIN;
			externalBrowserLoginCheck.Checked = Settings.SFDC_USE_EXTERNAL_BROWSER;
			customDomainText.Text = Settings.SFDC_CUSTOM_DOMAIN;
			// Starts checked only when the flag is on and a domain is stored; a true flag with an
			// empty domain shows unchecked.
			customDomainCheck.Checked = Settings.SFDC_USE_CUSTOM_DOMAIN && !string.IsNullOrEmpty(Settings.SFDC_CUSTOM_DOMAIN);

			// Re-syncs every panel at the end, including the login panel from
			// IsSalesforceLoggedIn, which no event handler updates.
			UpdateSalesforceLogin();
		}

		private void SaveSalesforceLoginSettings()
		{
			if (IsSalesforceLoggedIn)
			{
				return;
			}

			Settings.SFDC_USE_SOAP_LOGIN = soapLoginRadio.Checked;
			Settings.USE_SANDBOX = sandboxCheck.Checked;
			Settings.SFDC_USER_NAME = userNameText.Text.Trim();// 認証情報の一つなので、前後の空白を削除する
			Settings.SFDC_PASSWORD = passwordText.Text.Trim();// 認証情報の一つなので、前後の空白を削除する
			Settings.SFDC_SECURITY_TOKEN = securityTokenText.Text.Trim();// 認証情報の一つなので、前後の空白を削除する
			Settings.SAVE_ON_LOGIN_SUCCESS = saveOnLoginSuccessCheck.Checked;

			Settings.SFDC_USE_EXTERNAL_BROWSER = externalBrowserLoginCheck.Checked;
			Settings.SFDC_CUSTOM_DOMAIN = customDomainText.Text.Trim(); // 認証情報の一つなので、前後の空白を削除する
			// Same rule as the load: a checked box with domain "  " trims to "" and stores false.
			Settings.SFDC_USE_CUSTOM_DOMAIN = customDomainCheck.Checked && !string.IsNullOrEmpty(Settings.SFDC_CUSTOM_DOMAIN);
		}
		#endregion
		#region プロキシー設定
		private void UpdateProxy()
		{
			UpdateUseDefaultProxy();
		}

		private void UpdateUseDefaultProxy()
		{
			// The credential panel is enabled only while the default proxy box is checked.
			credentialPanel.Enabled = useDefaultProxyCheck.Checked;

			UpdateProxyAuth();
		}

		private void UpdateProxyAuth()
		{
			proxyAuthPanel.Enabled = proxyAuthCheck.Checked;
		}

		private void LoadProxySettings()
		{
			var proxySettings = Settings.PROXY_SETTING;

			// Only System maps to checked; any other stored Type shows unchecked and is saved back
			// as None.
			useDefaultProxyCheck.Checked = proxySettings.Type == WebProxyType.System;
			proxyAuthCheck.Checked = proxySettings.UseCredential;
			proxyUserText.Text = proxySettings.Credential.UserName;
			proxyPasswordText.Text = proxySettings.Credential.Password;

			UpdateUseDefaultProxy();
		}

		private void SaveProxySettings()
		{
			var proxySettings = Settings.PROXY_SETTING;
			// Checked maps to System and unchecked to None, the same mapping as the load.
			proxySettings.Type = useDefaultProxyCheck.Checked ? WebProxyType.System : WebProxyType.None;
			proxySettings.UseCredential = proxyAuthCheck.Checked;
			proxySettings.Credential.UserName = proxyUserText.Text.Trim();// 認証情報の一つなので、前後の空白を削除する
			proxySettings.Credential.Password = proxyPasswordText.Text.Trim();// 認証情報の一つなので、前後の空白を削除する
		}
		#endregion
		/// <summary>
		/// Runs before the form is first shown, so the caller's Settings must already be assigned.
		/// </summary>
		private void This_Load(object sender, EventArgs e)
		{
			LoadSettings();
		}

		private void OkButton_Click(object sender, DraveNix.Utilities.Windows.Forms.ControlCancelEventArgs e)
		{
			var activationUrl = svfCloudUrlText.Text.Trim();

			if (!string.IsNullOrEmpty(activationUrl) &&
				Settings.SVF_CLOUD_ADMIN_PAGE_URL != activationUrl)
			{
				if (!WebAPI.ProductActivationService.ValidateActivationUrl(this, MessageBoxService, activationUrl))
				{
					// The OK button has DialogResult OK, so the form would close after this
					// handler; cancelling the accept keeps it open (under Mono too), and nothing is saved.
					e.Cancel = true;

					// Switches to the first tab, which holds the URL box, so the focus call lands
					// on a visible control.
					SettingtabControl.SelectedIndex = 0;
					svfCloudUrlText.Focus();

					return;
				}
			}

			// Reached when validation passes or is skipped; all three groups are then written and
			// saved together.
			SaveSettings();
		}

		private void SvfCloudUrlText_KeyDown(object sender, KeyEventArgs e)
		{
			// Swallows Return in the URL box so that no line break is typed into it.
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void SvfCloudUrlText_TextChanged(object sender, EventArgs e)
		{
			// Removes any CR-LF pairs that still reach the text, keeping the URL on one line.
			svfCloudUrlText.Text = svfCloudUrlText.Text.Replace(Environment.NewLine, "");
		}

		private void SoapLoginRadio_CheckedChanged(object sender, EventArgs e)
		{
			UpdateSoapLogin();
		}

		private void BrowserLoginRadio_CheckedChanged(object sender, EventArgs e)
		{
			UpdateBrowserLogin();
		}

		private void CustomDomainCheck_CheckStateChanged(object sender, EventArgs e)
		{
			UpdateCustomDomain();
		}

		private void UseDefaultProxyCheck_CheckedChanged(object sender, EventArgs e)
		{
			UpdateUseDefaultProxy();
		}

		private void ProxyAuthCheck_CheckedChanged(object sender, EventArgs e)
		{
			UpdateProxyAuth();
		}
	}
}
