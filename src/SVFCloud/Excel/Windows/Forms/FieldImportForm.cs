using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SVFCloud.Excel.App;
using SVFCloud.Excel.Models;
using SVFCloud.UI;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// The field selection of the sheet's object, with the direction in which the chosen fields
    /// are written from the active cell. OK raises <see cref="Okaying"/> with the chosen fields
    /// in <see cref="Items"/>; a handler that sets Cancel keeps the dialog open.
    /// </summary>
    public class FieldImportForm : FieldSelectionForm
    {
        private readonly RadioButton downRadioButton = new RadioButton { Text = "Down", Checked = true, AutoSize = true };
        private readonly RadioButton acrossRadioButton = new RadioButton { Text = "Across", AutoSize = true };
        private readonly Spreadsheet sheet;
        private List<FieldListItem> items = new List<FieldListItem>();

        public event EventHandler<CancelEventArgs> Okaying;

        /// <summary>
        /// The chosen fields, each Value the path from the sheet's object (e.g. "Account.Owner.Name").
        /// </summary>
        public IEnumerable<FieldListItem> Items => items;

        /// <summary>
        /// 1 writes the fields downward, 2 across.
        /// </summary>
        public int OutputStyle
        {
            get { return downRadioButton.Checked ? 1 : 2; }
            set { (value == 1 ? downRadioButton : acrossRadioButton).Checked = true; }
        }

        public FieldImportForm(Spreadsheet sheet, MainController controller)
        {
            this.sheet = sheet;
            Retrievable = controller;
            var outputPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(8, 4, 8, 0) };
            outputPanel.Controls.Add(new Label { Text = "Output direction:", AutoSize = true, Padding = new Padding(0, 4, 0, 0) });
            outputPanel.Controls.Add(downRadioButton);
            outputPanel.Controls.Add(acrossRadioButton);
            Controls.Add(outputPanel);
            // Docking runs from the last child to the first: the buttons, then this panel above
            // them, then the main panel filling the rest.
            Controls.SetChildIndex(outputPanel, 1);
            Load += This_Load;
        }

        /// <summary>
        /// The object is read when the dialog opens; a failed read has been shown already and
        /// closes the dialog.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            try
            {
                Target = sheet.GetSobjectName();
            }
            catch (OperationCanceledException)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void OnButtonControlClick(ControlCancelEventArgs e)
        {
            if (((IButtonControl)e.Control).DialogResult == DialogResult.OK)
            {
                items = SelectedItems;
                var okaying = new CancelEventArgs();
                Okaying?.Invoke(this, okaying);
                if (okaying.Cancel)
                {
                    e.Cancel = true;
                }
            }
            base.OnButtonControlClick(e);
        }
    }
}
