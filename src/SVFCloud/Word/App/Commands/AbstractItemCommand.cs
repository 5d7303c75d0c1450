/*
 * Adds a helper that lets controller commands apply document edits as one undoable step.
 */
using System;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.App.Commands
{
    public abstract class AbstractItemCommand<T> : AbstractControllerCommand<T>
    {

        protected void ExecuteRecord(Microsoft.Office.Interop.Word.Application application, String title, Action action)
        {
            application.ScreenUpdating = false;
            try
            {
                var ur = application.UndoRecord;
                // Everything action changes between StartCustomRecord and EndCustomRecord becomes
                // one undo entry named title. The finally blocks close the record and switch
                // screen updating back on even if action throws.
                ur.StartCustomRecord(title);
                try
                {
                    action();
                }
                finally
                {
                    ur.EndCustomRecord();
                }
            }
            finally
            {
                application.ScreenUpdating = true;
            }
        }
    }
}
