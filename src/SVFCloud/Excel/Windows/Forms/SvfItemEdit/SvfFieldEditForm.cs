using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    /// <summary>
    /// Edit form of a Field tag: its name, then the rows of its type's own attributes (sortKey
    /// and sortOrder for text, number, date and boolean).
    /// </summary>
    public class SvfFieldEditForm : SvfAttributeEditForm
    {
        public SvfFieldEditForm()
        {
            AddNameRow();
            AddAttributeRows();
        }

        protected virtual void AddAttributeRows()
        {
            AddNumberRow(SortKeyAttr.Name, "Sort key", 0, int.MaxValue);
            AddComboRow(SortOrderAttr.Name, "Sort order", SortOrderAttr.Range, "ATTRIBUTE_TEXT_SORT_ORDER_");
        }

        /// <summary>
        /// The same steps as the barcode form: name and value first, then the type's own
        /// attributes.
        /// </summary>
        protected override void NormalizeElement()
        {
            var source = TypeAttr.GetAttributeNames(Element).ToArray();
            FormUtil.ChangeInvalidValueToDefault(Element, "name");
            FormUtil.ChangeInvalidValueToDefault(Element, "value");
            FormUtil.RemoveUnknownAttributes(Element, source, FieldTag.AttributeNames);
            FormUtil.ChangeInvalidValuesToDefault(Element, source);
        }
    }
}
