/*
 * Second sibling under WordFieldException, letting handlers tell this failure apart from the edit
 * subtype while still matching both through the shared base.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace SVFCloud.Word.Models.Word
{
    [Serializable]
    public class WordFieldParseException : WordFieldException
    {
        public WordFieldParseException()
        {
        }

        public WordFieldParseException(string message) : base(message)
        {
        }

        public WordFieldParseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Forwards the serialized state unchanged because the class adds no fields of its own.
        /// </summary>
        [SecuritySafeCritical]
        protected WordFieldParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
