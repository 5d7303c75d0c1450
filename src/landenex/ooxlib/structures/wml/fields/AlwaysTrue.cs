/*
 * A predicate that returns true for every input, whatever its value.
 */
using landenex.ooxlib.compat;

namespace landenex.ooxlib.structures.wml.fields
{
	internal class AlwaysTrue<T> : Predicate1<T>
	{
		public bool apply(T input)
		{
			return true;
		}
	}
}
