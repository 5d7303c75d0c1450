/*
 * Number-field edit form, the field form's rows under a title of its own.
 */
namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public class SvfNumberFieldEditForm : SvfFieldEditForm
    {
        public SvfNumberFieldEditForm()
        {
            Text = "Number field";
        }
    }
}
