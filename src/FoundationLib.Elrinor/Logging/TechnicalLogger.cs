/*
 * Base for technical loggers: stores the config element that LogManager assigns when it creates
 * the instance, and leaves every log level to subclasses.
 */
namespace FoundationLib.Elrinor.Logging {
    using System;
    using Configuration;
    using ITechnicalLogger = FoundationLib.Logging.ITechnicalLogger;
    using LoggerConfigElement = FoundationLib.Logging.Configuration.LoggerConfigElement;


    public abstract class TechnicalLogger : ITechnicalLogger
    {
        private LoggerConfigElement configuration;

        /// <summary>
        /// The public setter lets the element be replaced after LogManager caches the logger. That
        /// cached instance is shared by every name mapped to the same implementation type.
        /// </summary>
        public LoggerConfigElement Configuration
        {
            get
            {
                return this.configuration;
            }
            set
            {
                this.configuration = value;
            }
        }

        /// <summary>
        /// Each of the five levels, Debug, Info, Warn, Error and Fatal, has three forms: a plain
        /// message, a message with an exception, and a format string with arguments.
        /// </summary>
        public abstract void Debug(object message);

        public abstract void Debug(object message, Exception exception);

        public abstract void DebugFormat(string format, params object[] args);

        public abstract void Error(object message);

        public abstract void Error(object message, Exception exception);

        public abstract void ErrorFormat(string format, params object[] args);

        public abstract void Fatal(object message);

        public abstract void Fatal(object message, Exception exception);

        public abstract void FatalFormat(string format, params object[] args);

        public abstract void Info(object message);

        public abstract void Info(object message, Exception exception);

        public abstract void InfoFormat(string format, params object[] args);

        public abstract void Warn(object message);

        public abstract void Warn(object message, Exception exception);

        public abstract void WarnFormat(string format, params object[] args);
    }
}
