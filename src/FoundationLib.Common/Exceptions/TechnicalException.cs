using System;
using System.Runtime.Serialization;

namespace FoundationLib.Common.Exceptions
{
    /// <summary>
    /// Base for errors of a technical nature, such as data access failures.
    /// </summary>
    [Serializable]
    public class TechnicalException : Exception
    {
        public TechnicalException()
        {
        }

        public TechnicalException(string message) : base(message)
        {
        }

        public TechnicalException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected TechnicalException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
