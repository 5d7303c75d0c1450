/*
 * Shows a fixed-size dialog that collects a Salesforce user name, password, security token and
 * sandbox choice, exposing them as properties that read and write the controls directly. Typing in
 * the user name or password box reruns UpdateUI, so the login button is enabled only while both
 * are non-empty, and the security token stays optional.
 */
using System;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Windows.Forms.Login
{
    /// <summary>
    /// Salesforce の SOAP ログイン (ユーザー名、パスワード、セキュリティトークン) の入力フォームです。
    /// ログインボタンは <see cref="AcceptForm.AcceptClick"/> を発生させます。ログインするのはサービス側です。
    /// </summary>
    public class SoapLoginFormBase : BaseForm
    {
        private TextBox userNameText;
        private TextBox passwordText;
        private TextBox securityTokenText;
        private CheckBox sandboxCheck;
        private Button okButton;

        public SoapLoginFormBase()
        {
            InitializeComponent();
        }

        public bool UseSandbox
        {
            // Setting this before the dialog is shown pre-selects the sandbox box.
            get => sandboxCheck.Checked;
            set => sandboxCheck.Checked = value;
        }

        public string UserName
        {
            get => userNameText.Text;
            set => userNameText.Text = value;
        }

        public string Password
        {
            get => passwordText.Text;
            set => passwordText.Text = value;
        }

        public string SecurityToken
        {
            get => securityTokenText.Text;
            set => securityTokenText.Text = value;
        }

        /// <summary>
        /// 入力に合わせて表示を更新します。ユーザー名とパスワードが入力されるまでログインできません。
        /// </summary>
        protected void UpdateUI()
        {
            // Example: user name "a" with an empty password keeps OK disabled, and the token box
            // has no handler, so it never affects this.
            okButton.Enabled = !String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(Password);
        }

        private void Input_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void InitializeComponent()
        {
            var table = DialogLayout.CreateTable(2);
            userNameText = new TextBox { Dock = DockStyle.Fill, Name = "userNameText" };
            passwordText = new TextBox { Dock = DockStyle.Fill, Name = "passwordText", UseSystemPasswordChar = true };
            securityTokenText = new TextBox { Dock = DockStyle.Fill, Name = "securityTokenText", UseSystemPasswordChar = true };
            sandboxCheck = new CheckBox { AutoSize = true, Name = "sandboxCheck", Text = "Sandbox に接続する", UseVisualStyleBackColor = true };
            // Login stays disabled until a user name and a password are entered (UpdateUI).
            okButton = DialogLayout.CreateButton("okButton", "ログイン", DialogResult.OK);
            okButton.Enabled = false;
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            table.Controls.Add(DialogLayout.CreateLabel("userNameLabel", "ユーザー名"), 0, 0);
            table.Controls.Add(userNameText, 1, 0);
            table.Controls.Add(DialogLayout.CreateLabel("passwordLabel", "パスワード"), 0, 1);
            table.Controls.Add(passwordText, 1, 1);
            table.Controls.Add(DialogLayout.CreateLabel("securityTokenLabel", "セキュリティトークン"), 0, 2);
            table.Controls.Add(securityTokenText, 1, 2);
            table.Controls.Add(sandboxCheck, 1, 3);
            table.RowCount = 4;
            userNameText.TextChanged += Input_TextChanged;
            passwordText.TextChanged += Input_TextChanged;
            DialogLayout.InitDialog(this, "SoapLoginFormBase", "Salesforce ログイン", table, okButton,
                DialogLayout.CreateButton("cancelButton", "キャンセル", DialogResult.Cancel));
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
