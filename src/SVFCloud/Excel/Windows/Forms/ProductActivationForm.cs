/*
 * Builds the activation dialog in code through FormLayout: a message row, four text boxes, and
 * Activate and Cancel buttons. On Load the boxes are filled from the settings, with the default
 * admin URL used when no URL is saved. When the dialog closes with OK and
 * SAVE_ON_ACTIVATION_SUCCESS is on, the trimmed entries are written back and saved.
 */
using System;
using System.Windows.Forms;
using SCRG.Properties;
using SVFCloud.UI;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Asks for the admin console account that activates the product. The activation itself runs
    /// in the AcceptClick handler of <see cref="WebAPI.ProductActivationService"/>, which closes
    /// the dialog with OK on success; the entries are then saved when SAVE_ON_ACTIVATION_SUCCESS
    /// is on, for the silent activation of later processes.
    /// </summary>
    public class ProductActivationForm : FaviconForm
    {
        private readonly TextBox adminPageUrlTextBox = new TextBox();
        private readonly TextBox tenantIdTextBox = new TextBox();
        private readonly TextBox userNameTextBox = new TextBox();
        /// <summary>
        /// The password is shown masked.
        /// </summary>
        private readonly TextBox passwordTextBox = new TextBox { UseSystemPasswordChar = true };

        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Each of these properties trims the box text on every read, so the saved values are
        /// trimmed as well.
        /// </summary>
        public string AdminPageURL => adminPageUrlTextBox.Text.Trim();

        public string TenantID => tenantIdTextBox.Text.Trim();

        public string UserName => userNameTextBox.Text.Trim();

        public string Password => passwordTextBox.Text.Trim();

        public ProductActivationForm()
        {
            Text = "Product activation";
            var grid = FormLayout.CreateGrid();
            // With a null label the message takes the first column of its row and sizes itself to
            // its text.
            FormLayout.AddRow(grid, null, new Label { Text = Resources.Messages.DIALOG_TEXT_ACTIVATION_REQUIRED });
            FormLayout.AddRow(grid, "Admin page URL", adminPageUrlTextBox);
            FormLayout.AddRow(grid, "Tenant ID", tenantIdTextBox);
            FormLayout.AddRow(grid, "User name", userNameTextBox);
            FormLayout.AddRow(grid, "Password", passwordTextBox);
            // Activate becomes the AcceptButton, so Enter triggers it, and Cancel becomes the
            // CancelButton, so Esc triggers it.
            FormLayout.Arrange(this, grid, FormLayout.CreateButton("Activate", DialogResult.OK), FormLayout.CreateButton("Cancel", DialogResult.Cancel));
            Load += This_Load;
            FormClosed += This_FormClosed;
        }

        private void This_Load(object sender, EventArgs e)
        {
            var settings = Settings.Default;
            // A null or empty saved URL falls back to the default URL.
            adminPageUrlTextBox.Text = string.IsNullOrEmpty(settings.SVF_CLOUD_ADMIN_PAGE_URL) ? settings.SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL : settings.SVF_CLOUD_ADMIN_PAGE_URL;
            tenantIdTextBox.Text = settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID;
            userNameTextBox.Text = settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME;
            passwordTextBox.Text = settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            var settings = Settings.Default;
            // Closing with Cancel or any result other than OK writes nothing.
            if (DialogResult == DialogResult.OK && settings.SAVE_ON_ACTIVATION_SUCCESS)
            {
                settings.SVF_CLOUD_ADMIN_PAGE_URL = AdminPageURL;
                settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID = TenantID;
                settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME = UserName;
                settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD = Password;
                settings.Save();
            }
        }
    }
}
