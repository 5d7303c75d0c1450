/*
 * Adds typed CanExecute and Execute overloads, and routes the object-based calls to them only when
 * the parameter fits T.
 */
namespace DraveNix.Utilities.Windows.Input {
	public class CommandBase<T> : CommandBase, ICommand<T> {
		private bool CanCast( object parameter ) {
			// Null fits only when T is a reference or nullable type. For int, null fails, so
			// CanExecute returns false and Execute does nothing.
			return (default( T ) == null && parameter == null) || (parameter is T);
		}

		public override bool CanExecute( object parameter ) {
			return CanCast( parameter ) && CanExecute( (T)parameter );
		}
		public override void Execute( object parameter ) {
			if ( CanCast( parameter ) ) {
				Execute( (T)parameter );
			}
		}

		public virtual bool CanExecute( T parameter ) { return true; }
		public virtual void Execute( T parameter ) { }
	}
}
