using System.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a number field: its name, format and value.
	/// </summary>
	public class SvfNumberFieldEditForm : SvfItemFieldEditForm
	{
		private readonly ComboBox formatComboBox;

		public SvfNumberFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_NUMBER;
			Name = nameof(SvfNumberFieldEditForm);
			formatComboBox = AddComboBox(nameof(formatComboBox), "Format", SvfNumberField.FORMAT_ATTRIBUTE.Values);
		}

		protected override void LoadField()
		{
			SetValue(formatComboBox, ((SvfNumberField)Field).Format);
		}

		protected override void SaveField()
		{
			((SvfNumberField)Field).Format = GetValue(formatComboBox);
		}
	}
}
