using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a number field: its name, format and value.
	/// </summary>
	public class SvfNumberFieldEditForm : SvfItemFieldEditForm
	{
		public SvfNumberFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_NUMBER;
			Name = nameof(SvfNumberFieldEditForm);
			AddFormatRow(SvfNumberField.FORMAT_ATTRIBUTE, () => ((SvfNumberField)Field).Format, format => ((SvfNumberField)Field).Format = format);
		}
	}
}
