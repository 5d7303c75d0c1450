using System;
using System.Linq;
using System.Windows.Forms;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.WebAPI;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// Lists the Salesforce objects and picks one. <see cref="Path"/> preselects the current object
    /// and, after OK, holds the API name of the chosen one.
    /// </summary>
    public class SObjectPickerForm : FaviconForm
    {
        private readonly IRetrievable retrievable;
        private ListBox sobjectList;
        private Button okButton;
        private Button cancelButton;

        public string Path { get; set; }

        public SObjectPickerForm(IRetrievable retrievable)
        {
            this.retrievable = retrievable;
            InitializeComponent();
        }

        /// <summary>
        /// The objects are read when the form opens, so a login they need has the form as owner.
        /// A failed read has been reported already and closes the form.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            try
            {
                var items = retrievable.GetSObjects(this);
                sobjectList.Items.AddRange(items.ToArray());
                sobjectList.SelectedItem = items.FirstOrDefault(item => string.Equals(item.Name, Path, StringComparison.OrdinalIgnoreCase));
            }
            catch (OperationCanceledException)
            {
                DialogResult = DialogResult.Cancel;
                BeginInvoke(new Action(Close));
            }
            UpdateUI();
        }

        private void UpdateUI()
        {
            okButton.Enabled = sobjectList.SelectedItem != null;
        }

        private void This_AcceptClick(object sender, DraveNix.Utilities.Windows.Forms.ControlCancelEventArgs e)
        {
            Path = (sobjectList.SelectedItem as SObjectListItem)?.Name;
        }

        private void SobjectList_DoubleClick(object sender, EventArgs e)
        {
            if (sobjectList.SelectedItem != null)
            {
                okButton.PerformClick();
            }
        }

        private void InitializeComponent()
        {
            sobjectList = new ListBox { Name = "sobjectList", Dock = DockStyle.Fill, IntegralHeight = false };
            okButton = DialogLayout.CreateButton("okButton", "OK", DialogResult.OK);
            cancelButton = DialogLayout.CreateButton("cancelButton", "Cancel", DialogResult.Cancel);
            SuspendLayout();
            DialogLayout.Apply(this, sobjectList, false, okButton, cancelButton);
            ClientSize = new System.Drawing.Size(360, 420);
            Name = "SObjectPickerForm";
            Text = "Select Object";
            sobjectList.SelectedIndexChanged += (sender, e) => UpdateUI();
            sobjectList.DoubleClick += SobjectList_DoubleClick;
            AcceptClick += This_AcceptClick;
            Load += This_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
