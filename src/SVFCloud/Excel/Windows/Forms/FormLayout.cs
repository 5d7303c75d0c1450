using System.Drawing;
using System.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Plain layout of the dialogs that have no designer file: a grid of label and input rows
    /// above a right-aligned row of buttons, sized to its content.
    /// </summary>
    internal static class FormLayout
    {
        public static TableLayoutPanel CreateGrid()
        {
            var grid = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 2,
                Dock = DockStyle.Fill,
                Padding = new Padding(8),
            };
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return grid;
        }

        /// <summary>
        /// Adds one row; with a null label the control takes the label's column.
        /// </summary>
        public static T AddRow<T>(TableLayoutPanel grid, string label, T control) where T : Control
        {
            int row = grid.RowCount;
            grid.RowCount = row + 1;
            grid.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (!(control is Label || control is CheckBox || control is RadioButton))
            {
                control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                control.Width = 240;
            }
            else
            {
                control.AutoSize = true;
            }
            if (label == null)
            {
                grid.Controls.Add(control, 0, row);
            }
            else
            {
                grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                grid.Controls.Add(control, 1, row);
            }
            return control;
        }

        public static Button CreateButton(string text, DialogResult result)
        {
            return new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(80, 0), UseVisualStyleBackColor = true };
        }

        /// <summary>
        /// Puts the content and the buttons on the form; the first button with OK or Yes becomes
        /// the accept button and the one with Cancel the cancel button.
        /// </summary>
        public static void Arrange(Form form, Control content, params Button[] buttons)
        {
            var buttonPanel = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(8, 0, 8, 8),
            };
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                buttonPanel.Controls.Add(buttons[i]);
                if (buttons[i].DialogResult == DialogResult.Cancel)
                {
                    form.CancelButton = buttons[i];
                }
                else if (form.AcceptButton == null && (buttons[i].DialogResult == DialogResult.OK || buttons[i].DialogResult == DialogResult.Yes))
                {
                    form.AcceptButton = buttons[i];
                }
            }
            form.SuspendLayout();
            form.Controls.Add(content);
            form.Controls.Add(buttonPanel);
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ResumeLayout(true);
        }
    }
}
