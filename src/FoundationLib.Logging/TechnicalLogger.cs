using FoundationLib.Logging.Configuration;
using System;

namespace FoundationLib.Logging
{
    /// <summary>
    /// Base for all technical loggers
    /// </summary>
    public abstract class TechnicalLogger : ITechnicalLogger
    {
        #region Properties

        /// <summary>
        /// Assigned by LogManager right after construction, so it is null inside any constructor
        /// and for loggers built directly.
        /// </summary>
        private LoggerConfigElement configuration;
        /// <summary>
        /// Gets the logger configuration.
        /// </summary>
        public LoggerConfigElement Configuration 
        { 
            // May be null; implementations must check before reading the category or other
            // settings.
            get { return configuration; } 
            // Settable because LogManager creates loggers through a parameterless constructor and
            // injects the configuration afterwards.
            set { configuration = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Debugs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Debug(Object message);

        /// <summary>
        /// Debugs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception that caused this log record.</param>
        public abstract void Debug(Object message, Exception exception);

        /// <summary>
        /// Debugs the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public abstract void DebugFormat(string format, params object[] args);

        /// <summary>
        /// Errors the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Error(object message);

        /// <summary>
        /// Errors the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public abstract void Error(object message, Exception exception);

        /// <summary>
        /// Errors the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public abstract void ErrorFormat(string format, params object[] args);

        /// <summary>
        /// Fatals the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Fatal(object message);

        /// <summary>
        /// Fatals the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public abstract void Fatal(object message, Exception exception);

        /// <summary>
        /// Fatals the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public abstract void FatalFormat(string format, params object[] args);

        /// <summary>
        /// Infoes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Info(object message);

        /// <summary>
        /// Infoes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public abstract void Info(object message, Exception exception);

        /// <summary>
        /// Infoes the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The argument.</param>
        public abstract void InfoFormat(string format, params object[] args);

        /// <summary>
        /// Warns the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Warn(object message);

        /// <summary>
        /// Warns the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public abstract void Warn(object message, Exception exception);

        /// <summary>
        /// Warns the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public abstract void WarnFormat(string format, params object[] args);
        #endregion
    }
}
