using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    /// <summary>
    /// Edit form of the Form tag: linkSheet names another sheet of the workbook, or is empty.
    /// </summary>
    public class SvfFormTagEditForm : SvfAttributeEditForm
    {
        public Spreadsheet Spreadsheet { get; set; }

        public SvfFormTagEditForm()
        {
            Text = "Form";
        }

        protected override void NormalizeElement()
        {
            // The sheet list is known only once Spreadsheet is set, so the row is added here.
            AddComboRow(LinkSheetAttr.Name, "Link sheet", LinkSheetAttr.Range(Spreadsheet), LinkSheetAttr.LABEL_RESOURCE_PREFIX);
            FormUtil.RemoveUnknownAttributes(Element, FormTag.AttributeNames);
            FormUtil.ChangeInvalidValuesToDefault(Element, FormTag.AttributeNames, Spreadsheet);
        }
    }
}
