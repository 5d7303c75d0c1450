using System.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a boolean field: its name, format ("true text;false text") and value.
	/// </summary>
	public class SvfBooleanFieldEditForm : SvfItemFieldEditForm
	{
		private readonly TextBox formatTextBox;

		public SvfBooleanFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_BOOLEAN;
			Name = nameof(SvfBooleanFieldEditForm);
			formatTextBox = AddTextBox(nameof(formatTextBox), "Format");
		}

		protected override void LoadField()
		{
			formatTextBox.Text = ((SvfBooleanField)Field).Format;
		}

		protected override void SaveField()
		{
			((SvfBooleanField)Field).Format = formatTextBox.Text;
		}
	}
}
