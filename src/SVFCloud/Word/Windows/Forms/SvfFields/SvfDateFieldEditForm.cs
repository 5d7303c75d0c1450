using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a date field: its name, format and value.
	/// </summary>
	public class SvfDateFieldEditForm : SvfItemFieldEditForm
	{
		public SvfDateFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_DATE;
			Name = nameof(SvfDateFieldEditForm);
			AddFormatRow(SvfDateField.FORMAT_ATTRIBUTE, () => ((SvfDateField)Field).Format, format => ((SvfDateField)Field).Format = format);
		}
	}
}
