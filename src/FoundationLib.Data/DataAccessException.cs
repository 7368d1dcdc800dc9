using System;
using System.Runtime.Serialization;
using FoundationLib.Common.Exceptions;

namespace FoundationLib.Data
{
    /// <summary>
    /// Represents errors that occur during Data Access.
    /// </summary>
    [Serializable]
    public class DataAccessException : TechnicalException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class.
        /// </summary>
        public DataAccessException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class with a specified 
        /// error message.
        /// </summary>
        /// <param name="message">The formatting message to send.</param>
        public DataAccessException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class with a specified 
        /// error message
        /// </summary>
        /// <param name="message">The formatting message to send.</param>
        /// <param name="parameters">The format parameters to send.</param>
        public DataAccessException(string message, params object[] parameters) : 
            base(String.Format(message, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class with a specified 
        /// error message and the exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The formatting message to send.</param>
        /// <param name="innerException">The inner exception that caused this exception.</param>
        /// <param name="parameters">The format parameters to send.</param>
        public DataAccessException(string message, Exception innerException, params object[] parameters) : 
            base(String.Format(message, parameters), innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class with a specified 
        /// error message and the exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message to send.</param>
        /// <param name="innerException">The inner exception that caused this exception.</param>
        public DataAccessException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessException"/> class with serialized 
        /// data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> 
        /// that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> 
        /// that contains contextual information about the source or destination.</param>
        protected DataAccessException(SerializationInfo info, StreamingContext context) : 
            base(info, context)
        {
        }

        #endregion Constructors
    }
}
