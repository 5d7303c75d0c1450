/*
 * Suspends ListBox redrawing for the life of the object, calling BeginUpdate in the constructor
 * and EndUpdate on dispose; a null list box makes both steps do nothing.
 */
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class ListBoxUpdateLock : Disposable
    {
        private ListBox listBox;

        public ListBoxUpdateLock(ListBox listBox)
        {
            this.listBox = listBox;
            if(listBox != null)
            {
                listBox.BeginUpdate();
            }
        }

        protected override void ProcessDispose(bool disposing)
        {
            if(disposing && listBox != null)
            {
                listBox.EndUpdate();
            }
        }
    }
}
