/*
 * Argument exception whose message text comes from an ExceptionMessage, with an optional inner
 * exception.
 */
using System;

namespace landenex.ooxlib.exceptions
{
    public class OoxlibIllegalArgumentException : ArgumentException
    {
        public OoxlibIllegalArgumentException(ExceptionMessage msg) : base(msg.getMessage()) { }

        public OoxlibIllegalArgumentException(ExceptionMessage msg, Exception e) : base(msg.getMessage(), e) { }
    }
}
