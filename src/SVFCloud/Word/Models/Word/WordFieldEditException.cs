/*
 * Defines a subtype of WordFieldException, so catch blocks can single it out or handle it together
 * with the base type.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace SVFCloud.Word.Models.Word
{
    [Serializable]
    public class WordFieldEditException : WordFieldException
    {
        public WordFieldEditException()
        {
        }

        public WordFieldEditException(string message) : base(message)
        {
        }

        public WordFieldEditException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used during deserialization; the base restores the message and inner exception from the
        /// SerializationInfo.
        /// </summary>
        [SecuritySafeCritical]
        protected WordFieldEditException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
