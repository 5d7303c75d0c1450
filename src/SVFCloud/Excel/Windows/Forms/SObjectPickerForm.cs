/*
 * A modal picker for one object. When shown, it fetches the object list once through the
 * controller and caches it. Each keystroke in the search box then rebuilds the list view from that
 * cached list. The path field keeps the chosen API name across rebuilds: FillList reselects the
 * matching row by name, and the selection handler records the name whenever a row is selected. OK
 * is enabled only while a row is selected, double-click acts as OK then, and a cancelled fetch
 * closes the dialog with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SVFCloud.Excel.App;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.WebAPI;
using SVFCloud.Excel.Windows.Forms.Controls;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Lists the objects that <see cref="IRetrievable.GetSObjects"/> gives (label and API name),
    /// filtered by the search box. <see cref="Path"/> is the API name of the chosen object; set
    /// before showing, it selects that object.
    /// </summary>
    public class SObjectPickerForm : FaviconForm
    {
        /// <summary>
        /// The controller, kept only as IRetrievable; GetSObjects is its one use, called once when
        /// the form is shown.
        /// </summary>
        private readonly IRetrievable retrievable;
        private readonly SearchTextBox filterTextBox = new SearchTextBox();
        private readonly ListView sobjectListView = new ListView
        {
            View = View.Details,
            FullRowSelect = true,
            HideSelection = false,
            MultiSelect = false,
            Height = 320,
        };
        private readonly Button okButton = FormLayout.CreateButton("OK", DialogResult.OK);
        /// <summary>
        /// The full, unfiltered list; it stays empty until This_Shown loads it, so a filter typed
        /// before then shows an empty view.
        /// </summary>
        private List<SObjectListItem> sobjects = new List<SObjectListItem>();
        /// <summary>
        /// Holds the chosen API name even when its row is filtered out, so clearing the search
        /// brings the selection back.
        /// </summary>
        private string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public SObjectPickerForm(MainController controller)
        {
            retrievable = controller;
            Text = "Select object";
            sobjectListView.Columns.Add("Label", 200);
            sobjectListView.Columns.Add("Name", 200);
            var grid = FormLayout.CreateGrid();
            FormLayout.AddRow(grid, "Search", filterTextBox);
            FormLayout.AddRow(grid, null, sobjectListView).Width = 420;
            FormLayout.Arrange(this, grid, okButton, FormLayout.CreateButton("Cancel", DialogResult.Cancel));
            okButton.Enabled = false;
            filterTextBox.TextChanged += (sender, e) => FillList();
            sobjectListView.SelectedIndexChanged += SobjectListView_SelectedIndexChanged;
            // Accepts only when a row is selected, the same rule that enables the OK button.
            sobjectListView.DoubleClick += (sender, e) => { if (okButton.Enabled) okButton.PerformClick(); };
            Shown += This_Shown;
        }

        private void This_Shown(object sender, EventArgs e)
        {
            try
            {
                sobjects = retrievable.GetSObjects(this);
            }
            catch (OperationCanceledException)
            {
                // The controller has already shown the error.
                DialogResult = DialogResult.Cancel;
                return;
            }
            FillList();
        }

        private void FillList()
        {
            var text = filterTextBox.Text;
            // Copied first because clearing and adding items raises SelectedIndexChanged; the
            // value is put back after the loop.
            var selected = path;
            sobjectListView.BeginUpdate();
            sobjectListView.Items.Clear();
            // Empty text shows every object; otherwise a row is kept when the label (null counts
            // as empty) or the name contains the text, ignoring case. For example, "acc" keeps
            // both "Account" and "Account__c".
            foreach (var sobject in sobjects.Where(s => string.IsNullOrEmpty(text)
                || (s.Label ?? "").IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                || s.Name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0))
            {
                var item = new ListViewItem(new[] { sobject.Label, sobject.Name }) { Tag = sobject };
                sobjectListView.Items.Add(item);
                // Compared ignoring case, so a Path set to "account" still selects "Account".
                if (string.Equals(sobject.Name, selected, StringComparison.OrdinalIgnoreCase))
                {
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
            sobjectListView.EndUpdate();
            path = selected;
            // If the chosen row is filtered out, nothing is selected and OK is disabled, but path
            // still keeps the name.
            okButton.Enabled = sobjectListView.SelectedItems.Count > 0;
        }

        private void SobjectListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filtering clears the list, which must not forget the choice.
            if (sobjectListView.SelectedItems.Count > 0)
            {
                path = ((SObjectListItem)sobjectListView.SelectedItems[0].Tag).Name;
            }
            okButton.Enabled = sobjectListView.SelectedItems.Count > 0;
        }
    }
}
