/*
 * Adds to CommandEventArgs the exception thrown while executing the command, as passed by a
 * binder's Execute to its ExecuteFailed event.
 */
using System;
using System.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    public class CommandExceptionEventArgs : CommandEventArgs
    {
        public Exception Exception
        {
            get;
        }
        public CommandExceptionEventArgs (ICommand command, Exception e) : base (command)
        {
            this.Exception = e;
            return;
        }
    }
}
