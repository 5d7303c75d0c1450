using SVFCloud.Excel.Models.Tag.Attribute;
using SVFCloud.Excel.Models.Tag.Attribute.Type;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public class SvfImageFieldEditForm : SvfFieldEditForm
    {
        public SvfImageFieldEditForm()
        {
            Text = "Image field";
        }

        /// <summary>
        /// Image fields have no sort attributes; their rows are the picture's placement.
        /// </summary>
        protected override void AddAttributeRows()
        {
            AddComboRow(StretchAttr.Name, "Stretch", StretchAttr.Range, "ATTRIBUTE_TEXT_STRETCH_");
            // The check accepts 0 to 49 percent, the same range as the barcode form's box.
            AddNumberRow(PaddingAttr.Name, "Padding", 0, 49, PaddingAttr.UNIT);
            AddComboRow(VerticalAlignAttr.Name, "Vertical align", VerticalAlignAttr.Range, "ATTRIBUTE_TEXT_VERTICAL_ALIGN_");
            AddComboRow(HorizontalAlignAttr.Name, "Horizontal align", HorizontalAlignAttr.Range, "ATTRIBUTE_TEXT_HORIZONTAL_ALIGN_");
        }
    }
}
