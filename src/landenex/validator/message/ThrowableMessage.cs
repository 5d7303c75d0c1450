using System;

namespace landenex.validator.message
{
    /// <summary>
    /// Carries one message out of an attribute getter, so that the caller can collect it and go on
    /// with the next attribute.
    /// </summary>
    public class ThrowableMessage : Exception
    {
        private readonly DocxFcMsgObject msgObject;

        public ThrowableMessage(DocxFcMsgObject msgObject)
            : base(msgObject.ToString())
        {
            this.msgObject = msgObject;
        }

        public object getMsgObject()
        {
            return msgObject;
        }
    }
}
