/*
 * Collects the admin page URL, tenant ID, user name and password in four rows built with
 * DialogLayout, and fills them from the user settings on Load. Accepting first checks the trimmed
 * URL with ProductActivationService before the base accept logic runs. FormClosed writes the
 * trimmed entries back only after an OK close.
 */
using System;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Word.WebAPI;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// Asks for the admin console account used for the activation. The caller activates in its
    /// <see cref="AcceptForm.AcceptClick"/> handler and closes the form with OK on success; the
    /// entries are then saved when <c>SAVE_ON_ACTIVATION_SUCCESS</c> is set.
    /// </summary>
    public class ProductActivationForm : FaviconForm
    {
        private TextBox urlText;
        private TextBox tenantIdText;
        private TextBox userNameText;
        private TextBox passwordText;
        private Button okButton;
        private Button cancelButton;

        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// An empty entry stands for the default admin page URL.
        /// </summary>
        public string AdminPageURL => string.IsNullOrEmpty(urlText.Text.Trim()) ? Properties.Settings.Default.SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL : urlText.Text.Trim();

        public string TenantID => tenantIdText.Text.Trim();

        public string UserName => userNameText.Text.Trim();

        public string Password => passwordText.Text.Trim();

        public ProductActivationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A malformed URL is reported here and keeps the form open, before the caller activates.
        /// </summary>
        protected override void OnAcceptClick(ControlCancelEventArgs e)
        {
            if (!ProductActivationService.ValidateActivationUrl(this, MessageBoxService, urlText.Text.Trim()))
            {
                // Setting Cancel and returning skips base.OnAcceptClick, so a rejected URL never
                // reaches the caller's AcceptClick handler.
                e.Cancel = true;
                return;
            }
            base.OnAcceptClick(e);
        }

        private void This_Load(object sender, EventArgs e)
        {
            var settings = Properties.Settings.Default;
            // An empty stored URL shows an empty box, which AdminPageURL then turns into the
            // default URL.
            urlText.Text = settings.SVF_CLOUD_ADMIN_PAGE_URL;
            tenantIdText.Text = settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID;
            userNameText.Text = settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME;
            passwordText.Text = settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            var settings = Properties.Settings.Default;
            // Any close other than OK, such as Cancel, leaves the stored entries as they were.
            if (DialogResult == DialogResult.OK && settings.SAVE_ON_ACTIVATION_SUCCESS)
            {
                // The trimmed text is stored rather than AdminPageURL, so an empty entry stays
                // empty and keeps falling back to the default on later runs.
                settings.SVF_CLOUD_ADMIN_PAGE_URL = urlText.Text.Trim();
                settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID = TenantID;
                settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME = UserName;
                settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD = Password;
                settings.Save();
            }
        }

        /// <summary>
        /// Each call adds a label and then a box, and the two-column table places them side by side
        /// on the next row, in call order.
        /// </summary>
        private TextBox AddRow(TableLayoutPanel panel, string name, string label)
        {
            var textBox = new TextBox { Name = name, Dock = DockStyle.Fill, Width = 280 };
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            urlText = AddRow(panel, "urlText", "URL");
            tenantIdText = AddRow(panel, "tenantIdText", "Tenant ID");
            userNameText = AddRow(panel, "userNameText", "User");
            passwordText = AddRow(panel, "passwordText", "Password");
            passwordText.UseSystemPasswordChar = true;
            okButton = DialogLayout.CreateButton("okButton", "OK", DialogResult.OK);
            cancelButton = DialogLayout.CreateButton("cancelButton", "Cancel", DialogResult.Cancel);
            SuspendLayout();
            DialogLayout.Apply(this, panel, true, okButton, cancelButton);
            Name = "ProductActivationForm";
            Text = "Activation";
            Load += This_Load;
            FormClosed += This_FormClosed;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
