/*
 * Base for the field exception subtypes, offering the four standard Exception constructors so
 * derived types can forward a message, an inner exception and serialization data.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace SVFCloud.Word.Models.Word
{
    [Serializable]
    public class WordFieldException : Exception
    {
        public WordFieldException()
        {
        }

        public WordFieldException(string message) : base(message)
        {
        }

        public WordFieldException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Protected so that only deserialization and subclasses reach it.
        /// </summary>
        [SecuritySafeCritical]
        protected WordFieldException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
