using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a text field: its name and value.
	/// </summary>
	public class SvfTextFieldEditForm : SvfItemFieldEditForm
	{
		public SvfTextFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_TEXT;
			Name = nameof(SvfTextFieldEditForm);
		}
	}
}
