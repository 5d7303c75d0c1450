/*
 * An ICommand that can always execute and does nothing unless overridden. RaiseCanExecuteChanged
 * raises CanExecuteChanged with empty args so that bound controls requery.
 */
using System;
using System.Windows.Input;

namespace DraveNix.Utilities.Windows.Input {
	public class CommandBase : ICommand {
		public event EventHandler CanExecuteChanged;
		public virtual bool CanExecute( object parameter ) { return true; }
		public virtual void Execute( object parameter ) { }

		protected virtual void OnCanExecuteChanged( EventArgs e ) {
			CanExecuteChanged?.Invoke( this, e );
		}
		public virtual void RaiseCanExecuteChanged() {
			OnCanExecuteChanged( EventArgs.Empty );
		}
	}
}
