/*
 * A mutable box whose Result a callee can set for its caller.
 */
namespace DraveNix.Utilities {
	public class OptionalOut<T> {
		public T Result { get; set; }

		public OptionalOut() {
		}

		public OptionalOut( T result ) {
			Result = result;
		}
	}
}
