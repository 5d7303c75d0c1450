/*
 * Shows the name and version of the Assembly set by the caller, along with the activation state of
 * ProductActivator. The properties must be set before the form loads, because This_Load reads them
 * once. The Activate button runs the activation and then refreshes the state label.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Word.Resources;
using SVFCloud.Word.WebAPI;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// Shows the add-in's name and version and whether it is activated, and offers the
    /// activation.
    /// </summary>
    public class VersionDialog : FaviconForm
    {
        private Label productLabel;
        private Label versionLabel;
        private Label activationLabel;
        private Button activateButton;
        private Button okButton;

        public Assembly Assembly { get; set; }

        public IMessageBoxService MessageBoxService { get; set; }

        public ProductActivationService ProductActivator { get; set; }

        public VersionDialog()
        {
            InitializeComponent();
        }

        private void UpdateActivation()
        {
            // Without an activator, the dialog reports activation as required and disables the
            // button, so ActivateButton_Click never runs with a null activator.
            var activated = ProductActivator != null && ProductActivator.ProductActivated;
            activationLabel.Text = activated ? Messages.DIALOG_TEXT_ALREADY_ACTIVATED : Messages.DIALOG_TEXT_ACTIVATION_REQUIRED;
            activateButton.Enabled = ProductActivator != null;
        }

        private void This_Load(object sender, EventArgs e)
        {
            var name = Assembly?.GetName();
            // The product attribute is preferred and the assembly's simple name is the fallback.
            // With no assembly, this label is empty and the version label shows only "Version ".
            productLabel.Text = Assembly?.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? name?.Name;
            versionLabel.Text = $"Version {name?.Version}";
            UpdateActivation();
        }

        /// <summary>
        /// Runs the activation dialog even when already activated; closing it with Cancel only
        /// leaves the state as it was.
        /// </summary>
        private void ActivateButton_Click(object sender, EventArgs e)
        {
            try
            {
                ProductActivator.ProductActivation(Handle, true);
            }
            catch (OperationCanceledException)
            {
            }
            // This runs after success or cancel; any other exception leaves the handler before the
            // refresh.
            UpdateActivation();
        }

        private void InitializeComponent()
        {
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
            productLabel = new Label { Name = "productLabel", AutoSize = true };
            versionLabel = new Label { Name = "versionLabel", AutoSize = true };
            activationLabel = new Label { Name = "activationLabel", AutoSize = true, MaximumSize = new System.Drawing.Size(360, 0) };
            activateButton = new Button { Name = "activateButton", Text = "Activate...", AutoSize = true };
            okButton = DialogLayout.CreateButton("okButton", "OK", DialogResult.OK);
            SuspendLayout();
            panel.Controls.Add(productLabel);
            panel.Controls.Add(versionLabel);
            panel.Controls.Add(activationLabel);
            panel.Controls.Add(activateButton);
            Load += This_Load;
            DialogLayout.Apply(this, panel, true, okButton);
            Name = "VersionDialog";
            Text = "Version";
            activateButton.Click += ActivateButton_Click;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
