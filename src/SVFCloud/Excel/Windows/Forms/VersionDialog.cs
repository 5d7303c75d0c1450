using System;
using System.Reflection;
using System.Windows.Forms;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.WebAPI;
using SVFCloud.UI;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Shows the add-in's name, version and copyright and the licence state of this process,
    /// and offers the activation dialog.
    /// </summary>
    public class VersionDialog : FaviconForm
    {
        private readonly Label productLabel = new Label();
        private readonly Label versionLabel = new Label();
        private readonly Label copyrightLabel = new Label();
        private readonly Label licenseLabel = new Label();
        /// <summary>
        /// DialogResult.None keeps the dialog open when this button is clicked.
        /// </summary>
        private readonly Button activateButton = FormLayout.CreateButton("Activate...", DialogResult.None);

        /// <summary>
        /// Source of the texts shown. When it is null, the assembly that holds this dialog is used.
        /// </summary>
        public Assembly Assembly { get; set; }

        public IMessageBoxService MessageBoxService { get; set; }

        public ProductActivationService ProductActivator { get; set; }

        public VersionDialog()
        {
            Text = "Version";
            var grid = FormLayout.CreateGrid();
            FormLayout.AddRow(grid, null, productLabel);
            FormLayout.AddRow(grid, "Version:", versionLabel);
            FormLayout.AddRow(grid, null, copyrightLabel);
            FormLayout.AddRow(grid, "License:", licenseLabel);
            FormLayout.Arrange(this, grid, FormLayout.CreateButton("OK", DialogResult.OK), activateButton);
            activateButton.Click += ActivateButton_Click;
            Load += (sender, e) => UpdateInformation();
        }

        private void UpdateInformation()
        {
            var assembly = Assembly ?? Assembly.GetExecutingAssembly();
            productLabel.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
            versionLabel.Text = GetVersionText(assembly);
            copyrightLabel.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "";
            // Without a service, the licence line reads as not activated and the Activate button
            // is disabled, so the click handler runs only when a service is set.
            bool activated = ProductActivator != null && ProductActivator.ProductActivated;
            licenseLabel.Text = activated ? Messages.DIALOG_TEXT_ALREADY_ACTIVATED : Messages.DIALOG_TEXT_ACTIVATION_REQUIRED;
            activateButton.Enabled = ProductActivator != null;
        }

        private static string GetVersionText(Assembly assembly)
        {
            // The informational version, which can carry text beyond the four numbers, is
            // preferred over the assembly version.
            return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                ?? assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Runs the activation dialog even when this process is already activated; a cancelled
        /// dialog changes nothing.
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
            // Refreshes after both success and cancel, so the licence line shows the service's
            // current state.
            UpdateInformation();
        }
    }
}
