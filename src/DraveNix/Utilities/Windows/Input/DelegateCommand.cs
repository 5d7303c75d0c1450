/*
 * Builds commands from delegates. DelegateCommand<T> runs an execute action and an optional
 * predicate, and the static DelegateCommand factory adapts parameterless delegates by ignoring the
 * parameter.
 */
using System;

namespace DraveNix.Utilities.Windows.Input {
	public class DelegateCommand<T> : CommandBase<T> {
		public DelegateCommand( Action<T> execute, Func<T, bool> canExecute = null ) {
			this.execute = execute;
			// A missing predicate becomes one that always returns true, so CanExecute never
			// invokes a null delegate.
			this.canExecute = canExecute ?? EmptyCanExecute;
		}

		private static readonly Func<T, bool> EmptyCanExecute = _ => true;

		private Action<T> execute = null;
		private Func<T, bool> canExecute = null;

		public override bool CanExecute( T parameter ) {
			return canExecute.Invoke( parameter );
		}

		public override void Execute( T parameter ) {
			// A null execute action makes Execute a no-op.
			execute?.Invoke( parameter );
		}
	}

	public static class DelegateCommand {
		public static DelegateCommand<object> Create( Action execute, Func<bool> canExecute = null ) {
			// With object as T, any argument, null included, passes the cast check in
			// CommandBase<T>.
			return Create<object>( execute, canExecute );
		}

		public static DelegateCommand<T> Create<T>( Action execute, Func<bool> canExecute = null ) {
			return new DelegateCommand<T>( execute.ToExecute<T>(), canExecute.ToCanExecute<T>() );
		}

		public static DelegateCommand<T> Create<T>( Action<T> execute, Func<T, bool> canExecute = null ) {
			return new DelegateCommand<T>( execute, canExecute );
		}

		/// <summary>
		/// Null stays null so that the DelegateCommand&lt;T&gt; constructor's handling of missing
		/// delegates still applies.
		/// </summary>
		private static Action<T> ToExecute<T>( this Action execute ) {
			return execute != null ?
				new Action<T>( _ => execute() ) :
				null;
		}

		private static Func<T, bool> ToCanExecute<T>( this Func<bool> canExecute ) {
			return canExecute != null ?
				new Func<T, bool>( _ => canExecute() ) :
				null;
		}
	}
}
