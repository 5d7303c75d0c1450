/*
 * Boolean-field edit form, the field form's rows under a title of its own.
 */
namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public class SvfBooleanFieldEditForm : SvfFieldEditForm
    {
        public SvfBooleanFieldEditForm()
        {
            Text = "Boolean field";
        }
    }
}
