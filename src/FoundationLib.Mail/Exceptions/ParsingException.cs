/*
 * Serializable exception with no state of its own: each constructor forwards to the matching
 * Exception constructor, and GetObjectData only calls the base, so serialization carries just the
 * standard exception fields.
 */
using System;

namespace FoundationLib.Mail.Exceptions
{
    [Serializable]
    public class ParsingException : Exception
    {
        public ParsingException()
            : base()
        {
        }

        public ParsingException(string message)
            : base(message)
        {
        }

        public ParsingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Called by the runtime to rebuild an instance during deserialization.
        /// </summary>
        protected ParsingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
