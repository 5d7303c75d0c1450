using System.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a date field: its name, format and value.
	/// </summary>
	public class SvfDateFieldEditForm : SvfItemFieldEditForm
	{
		private readonly ComboBox formatComboBox;

		public SvfDateFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_DATE;
			Name = nameof(SvfDateFieldEditForm);
			formatComboBox = AddComboBox(nameof(formatComboBox), "Format", SvfDateField.FORMAT_ATTRIBUTE.Values);
		}

		protected override void LoadField()
		{
			SetValue(formatComboBox, ((SvfDateField)Field).Format);
		}

		protected override void SaveField()
		{
			((SvfDateField)Field).Format = GetValue(formatComboBox);
		}
	}
}
