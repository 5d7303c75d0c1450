/*
 * Text-field edit form, the field form's rows under a title of its own.
 */
namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public class SvfTextFieldEditForm : SvfFieldEditForm
    {
        public SvfTextFieldEditForm()
        {
            Text = "Text field";
        }
    }
}
