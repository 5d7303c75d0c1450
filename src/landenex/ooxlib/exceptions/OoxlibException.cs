/*
 * Exception that keeps its ExceptionMessage for callers through getOoxlibMessage, while the base
 * message holds that text, formatted with arguments or paired with an inner exception when those
 * are given.
 */
using System;

namespace landenex.ooxlib.exceptions
{
    public class OoxlibException : Exception
    {
        private ExceptionMessage msg;

        public OoxlibException(ExceptionMessage msg) : base(msg.getMessage())
        {
            this.msg = msg;
        }

        public OoxlibException(ExceptionMessage msg, Object[] arguments) : base(string.Format(msg.getMessage(), arguments))
        {
            this.msg = msg;
        }

        public OoxlibException(ExceptionMessage msg, Exception t) : base(msg.getMessage(), t)
        {
            this.msg = msg;
        }

        public ExceptionMessage getOoxlibMessage()
        {
            return msg;
        }
    }
}
