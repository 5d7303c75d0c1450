/*
 * Adds width and height rows below the shared name and value rows and copies them to and from an
 * SvfImageField. The base form calls LoadField on load and SaveField on OK, after it has written
 * the name and value.
 */
using System.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits an image field: its name, width, height and value.
	/// </summary>
	public class SvfImageFieldEditForm : SvfItemFieldEditForm
	{
		private readonly TextBox widthTextBox;
		private readonly TextBox heightTextBox;

		public SvfImageFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_IMAGE;
			Name = nameof(SvfImageFieldEditForm);
			widthTextBox = AddTextBox(nameof(widthTextBox), "Width");
			heightTextBox = AddTextBox(nameof(heightTextBox), "Height");
		}

		protected override void LoadField()
		{
			var field = (SvfImageField)Field;
			widthTextBox.Text = field.Width;
			heightTextBox.Text = field.Height;
		}

		protected override void SaveField()
		{
			var field = (SvfImageField)Field;
			// Only surrounding spaces are removed; the sizes stay text.
			field.Width = widthTextBox.Text.Trim();
			field.Height = heightTextBox.Text.Trim();
		}
	}
}
