/*
 * Defines three login windows that keep their base forms' behaviour and set the FAVICON resource
 * as the icon after component setup. The two browser forms only apply their designer resources.
 * The SOAP form keeps its sandbox choice, user name, password and security token in user settings.
 * It fills its fields from those settings on load, and when it closes with OK and saving on
 * success is enabled, it writes the current values back and saves them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VyNDEX.Forms.Login;

namespace SVFCloud.Word.Windows.Forms.Login
{
    public class ExternalBrowserLoginForm : ExternalBrowserLoginFormBase
    {
        private IContainer components;

        public ExternalBrowserLoginForm()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it replaces any icon the applied resources gave
            // the form.
            Icon = SVFCloud.Word.Properties.Resources.FAVICON;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExternalBrowserLoginForm));
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ExternalBrowserLoginForm";
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public class WebBrowserOAuthLoginForm : SVFCloud.Windows.Forms.Login.WebBrowerOAuthLoginFormBase
    {
        private IContainer components;

        public WebBrowserOAuthLoginForm()
        {
            InitializeComponent();

            Icon = SVFCloud.Word.Properties.Resources.FAVICON;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebBrowserOAuthLoginForm));
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "WebBrowserOAuthLoginForm";
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }

    public class SoapLoginForm : SVFCloud.Windows.Forms.Login.SoapLoginFormBase
    {
        private IContainer components;

        /// <summary>
        /// Read from settings on every access, so the value at close time decides whether Store
        /// runs.
        /// </summary>
        public bool SaveOnSuccess
        {
            get { return Properties.Settings.Default.SAVE_ON_LOGIN_SUCCESS; }
        }

        public SoapLoginForm()
        {
            InitializeComponent();

            Icon = SVFCloud.Word.Properties.Resources.FAVICON;
        }

        /// <summary>
        /// Copies the four entered values into the in-memory settings. They are persisted only when
        /// write is true; otherwise a later Save call is needed.
        /// </summary>
        public void Store(bool write)
        {
            Properties.Settings.Default.USE_SANDBOX = UseSandbox;
            Properties.Settings.Default.SFDC_USER_NAME = UserName;
            Properties.Settings.Default.SFDC_PASSWORD = Password;
            Properties.Settings.Default.SFDC_SECURITY_TOKEN = SecurityToken;
            if (write)
            {
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// The fields are filled first so that UpdateUI works from the stored values.
        /// </summary>
        private void this_Load(object sender, EventArgs e)
        {
            UseSandbox = Properties.Settings.Default.USE_SANDBOX;

            UserName = Properties.Settings.Default.SFDC_USER_NAME;
            Password = Properties.Settings.Default.SFDC_PASSWORD;
            SecurityToken = Properties.Settings.Default.SFDC_SECURITY_TOKEN;
            
            UpdateUI();
        }

        /// <summary>
        /// Runs after closing, so DialogResult already tells how the form was dismissed. Any result
        /// other than OK leaves the stored settings untouched.
        /// </summary>
        private void this_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK && SaveOnSuccess)
            {
                Store(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Load and FormClosed are wired here, so loading and saving of settings happen only
        /// through these two handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(414, 163);
            Name = "SoapLoginForm";
            FormClosed += new FormClosedEventHandler(this_FormClosed);
            Load += new EventHandler(this_Load);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
