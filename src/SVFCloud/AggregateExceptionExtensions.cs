/*
 * Returns the sole inner exception of an AggregateException, or null when it holds none or
 * several.
 */
using System;

namespace SVFCloud
{
    public static class AggregateExceptionExtensions
    {
        public static Exception GetSingleInnerException(this AggregateException e)
        {
            var exceptions = e.InnerExceptions;
            if (exceptions.Count == 1)
            {
                return exceptions[0];
            }

            return null;
        }
    }
}
