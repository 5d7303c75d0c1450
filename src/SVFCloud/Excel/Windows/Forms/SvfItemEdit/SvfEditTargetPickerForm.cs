using System.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    /// <summary>
    /// Asks which tag of a cell holding both a List and a Field tag is to be edited.
    /// </summary>
    public class SvfEditTargetPickerForm : FaviconForm
    {
        private readonly RadioButton listRadioButton = new RadioButton { Text = "List", Checked = true };
        private readonly RadioButton fieldRadioButton = new RadioButton { Text = "Field" };

        /// <summary>
        /// "List" or "Field", the element name of the chosen tag.
        /// </summary>
        public string TargetTag => listRadioButton.Checked ? "List" : "Field";

        public SvfEditTargetPickerForm()
        {
            Text = "Edit item";
            var grid = FormLayout.CreateGrid();
            FormLayout.AddRow(grid, null, new Label { Text = "This cell holds a List tag and a Field tag. Choose the tag to edit." });
            FormLayout.AddRow(grid, null, listRadioButton);
            FormLayout.AddRow(grid, null, fieldRadioButton);
            FormLayout.Arrange(this, grid, FormLayout.CreateButton("OK", DialogResult.OK), FormLayout.CreateButton("Cancel", DialogResult.Cancel));
        }
    }
}
