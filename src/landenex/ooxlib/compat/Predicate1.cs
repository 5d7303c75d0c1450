/*
 * Declares a generic one-method test that answers true or false for an input.
 */
namespace landenex.ooxlib.compat
{
    public interface Predicate1<T>
    {
        bool apply(T input);
    }
}
