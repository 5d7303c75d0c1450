using System;
using System.Windows.Forms;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    /// <summary>
    /// Edit form of a List tag. onOverflow belongs to fixed lists only, so its row is enabled
    /// while extend is "false"; recordRows runs from 1 to the rows of the list's named range.
    /// </summary>
    public class SvfListTagEditForm : SvfAttributeEditForm
    {
        private readonly ComboBox extendComboBox;
        private readonly ComboBox onOverflowComboBox;
        private readonly NumericUpDown recordRowsNumericUpDown;

        public Spreadsheet Spreadsheet { get; set; }

        public SvfListTagEditForm()
        {
            Text = "List";
            AddNameRow();
            extendComboBox = AddComboRow(ExtendAttr.Name, "Extend", ExtendAttr.Range, "ATTRIBUTE_TEXT_EXTEND_");
            onOverflowComboBox = AddComboRow(OnOverflowAttr.Name, "On overflow", OnOverflowAttr.Range, "ATTRIBUTE_TEXT_ON_OVERFLOW_");
            recordRowsNumericUpDown = AddNumberRow(RecordRowsAttr.Name, "Record rows", 1, 1);
            extendComboBox.SelectedValueChanged += (sender, e) => UpdateOnOverflow();
            // Runs after the base Load has filled the rows.
            Load += (sender, e) => UpdateOnOverflow();
        }

        private void UpdateOnOverflow()
        {
            onOverflowComboBox.Enabled = GetEditorValue(ExtendAttr.Name) == "false";
        }

        protected override void NormalizeElement()
        {
            var source = ListTag.CreateAttributeNames(Element);
            FormUtil.ChangeInvalidValueToDefault(Element, "name");
            FormUtil.RemoveUnknownAttributes(Element, source);
            FormUtil.ChangeInvalidValuesToDefault(Element, source, Spreadsheet);
            recordRowsNumericUpDown.Maximum = Math.Max(1, RecordRowsAttr.Max(Element, Spreadsheet));
            if (Element.Attribute(OnOverflowAttr.Name) == null)
            {
                // Shown with its default, and written only if the list becomes fixed.
                onOverflowComboBox.SelectedValue = "error";
            }
        }

        protected override void AfterStore()
        {
            if (!ValidationUtil.IsFixedList(Element))
            {
                Element.Attribute(OnOverflowAttr.Name)?.Remove();
            }
            FormUtil.RemoveUnknownAttributes(Element, ListTag.CreateAttributeNames(Element));
        }
    }
}
