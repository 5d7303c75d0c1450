using System.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Asked when an extendable list is added: Yes makes the range an Excel table, No keeps it a
    /// plain range, Cancel stops the command.
    /// </summary>
    public class ExtendListOptionForm : FaviconForm
    {
        private readonly CheckBox useTopRowHeaderCheckBox = new CheckBox { Text = "Use the top row of the range as the table header" };

        public bool UseTopRowHeader
        {
            get { return useTopRowHeaderCheckBox.Checked; }
            set { useTopRowHeaderCheckBox.Checked = value; }
        }

        public ExtendListOptionForm()
        {
            Text = "Extendable list";
            var grid = FormLayout.CreateGrid();
            FormLayout.AddRow(grid, null, new Label { Text = "Make the selected range an Excel table?" });
            FormLayout.AddRow(grid, null, useTopRowHeaderCheckBox);
            FormLayout.Arrange(this, grid,
                FormLayout.CreateButton("Table", DialogResult.Yes),
                FormLayout.CreateButton("Plain range", DialogResult.No),
                FormLayout.CreateButton("Cancel", DialogResult.Cancel));
        }
    }
}
