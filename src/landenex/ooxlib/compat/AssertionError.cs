/*
 * Exception type carrying only a message, with no further state.
 */
using System;

namespace landenex.ooxlib.compat
{
    public class AssertionError : Exception
    {
        public AssertionError(string error)
            : base(error)
        {
            
        }
    }
}
