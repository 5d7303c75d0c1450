/*
 * Raises CanExecuteChanged on one or several commands. Only CommandBase instances react, and other
 * ICommand types, or null, are skipped because the cast yields null.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace DraveNix.Utilities.Windows.Input {
	public static class ICommandExtensions {
		public static void RaiseCanExecuteChanged( this ICommand command ) {
			(command as CommandBase)?.RaiseCanExecuteChanged();
		}

		public static void RaiseCanExecuteChanged( this IEnumerable<ICommand> commands ) {
			foreach ( var command in commands ) {
				command.RaiseCanExecuteChanged();
			}
		}

		public static void RaiseCanExecuteChanged( params ICommand[] commands ) {
			commands.RaiseCanExecuteChanged();
		}
	}
}
