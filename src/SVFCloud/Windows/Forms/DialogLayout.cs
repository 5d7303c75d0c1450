using System.Drawing;
using System.Windows.Forms;

namespace SVFCloud.Windows.Forms
{
    /// <summary>
    /// Builds the plain layout the login and update dialogs share: a padded table that fills the
    /// dialog, with OK and Cancel buttons at its bottom right.
    /// </summary>
    internal static class DialogLayout
    {
        public static TableLayoutPanel CreateTable(int columnCount)
        {
            var table = new TableLayoutPanel
            {
                ColumnCount = columnCount,
                Dock = DockStyle.Fill,
                Name = "tableLayoutPanel1",
                Padding = new Padding(8),
            };
            if (columnCount > 1)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return table;
        }

        public static Label CreateLabel(string name, string text)
        {
            return new Label { Anchor = AnchorStyles.Left, AutoSize = true, Name = name, Text = text };
        }

        public static Button CreateButton(string name, string text, DialogResult result)
        {
            return new Button { AutoSize = true, DialogResult = result, Name = name, Text = text, UseVisualStyleBackColor = true };
        }

        /// <summary>
        /// Adds the button row as the table's last row and sets up the dialog around the table.
        /// </summary>
        public static void InitDialog(Form form, string name, string text, TableLayoutPanel table, Button accept, Button cancel)
        {
            var buttonPanel = new FlowLayoutPanel
            {
                AutoSize = true,
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.RightToLeft,
                Name = "buttonPanel",
            };
            buttonPanel.Controls.Add(cancel);
            buttonPanel.Controls.Add(accept);
            table.Controls.Add(buttonPanel, 0, table.RowCount);
            table.SetColumnSpan(buttonPanel, table.ColumnCount);
            table.RowCount++;

            form.AcceptButton = accept;
            form.CancelButton = cancel;
            form.ClientSize = new Size(414, 163);
            form.Controls.Add(table);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = name;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Text = text;
        }
    }
}
