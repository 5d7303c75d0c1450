/*
 * Extends ICommand with CanExecute and Execute overloads that take a typed parameter.
 */
using System.Windows.Input;

namespace DraveNix.Utilities.Windows.Input {
	public interface ICommand<T> : ICommand {
		bool CanExecute( T parameter );
		void Execute( T parameter );
	}
}
