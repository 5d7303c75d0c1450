/*
 * Event data naming the command a binder executed; binders raise it for ExecuteSuccessed and
 * ExecuteCompleted.
 */
using System;
using System.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    public class CommandEventArgs : EventArgs
    {
        public ICommand Command
        {
            get;
        }
        public CommandEventArgs (ICommand command)
        {
            this.Command = command;
            return;
        }
    }
}
