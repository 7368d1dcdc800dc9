/*
 * Adapts a log4net ILog to the TechnicalLogger contract, with each level method forwarding its
 * message, exception or format arguments unchanged to the matching ILog call. The ILog is fixed at
 * construction, and there is no parameterless constructor, so LogManager's
 * Activator.CreateInstance path cannot build this type. Configuration stays null unless a caller
 * assigns it.
 */
using FoundationLib.Logging.Configuration;
using log4net;
using System;

namespace FoundationLib.Logging
{
    public class Log4NetLogger : TechnicalLogger
    {
        /// <summary>
        /// Set once by the constructor and never null after it.
        /// </summary>
        private ILog logger;

        public Log4NetLogger(ILog logger)
        {
            // Null is rejected here, so the level methods can forward without checking.
            if (logger == null)
                throw new ArgumentNullException("logger");
            this.logger = logger;
        }

        #region ILogger Member

        /// <summary>
        /// No level filtering happens in this class; log4net decides whether the entry is written.
        /// </summary>
        public override void Debug(object message)
        {
            logger.Debug(message);
        }

        public override void Debug(object message, Exception exception)
        {
            logger.Debug(message, exception);
        }

        /// <summary>
        /// The format and args are handed over as they are; log4net does the formatting.
        /// </summary>
        public override void DebugFormat(string format, params object[] args)
        {
            logger.DebugFormat(format, args);
        }

        public override void Error(object message)
        {
            logger.Error(message);
        }

        public override void Error(object message, Exception exception)
        {
            logger.Error(message, exception);
        }

        public override void ErrorFormat(string format, params object[] args)
        {
            logger.ErrorFormat(format, args);
        }

        public override void Fatal(object message)
        {
            logger.Fatal(message);
        }

        public override void Fatal(object message, Exception exception)
        {
            logger.Fatal(message, exception);
        }

        public override void FatalFormat(string format, params object[] args)
        {
            logger.FatalFormat(format, args);
        }

        public override void Info(object message)
        {
            logger.Info(message);
        }

        public override void Info(object message, Exception exception)
        {
            logger.Info(message, exception);
        }

        public override void InfoFormat(string format, params object[] args)
        {
            logger.InfoFormat(format, args);
        }

        /// <summary>
        /// Gives callers the wrapped ILog, for example to check IsDebugEnabled before building a
        /// costly message.
        /// </summary>
        public ILog Logger { get { return logger; } }

        public override void Warn(object message)
        {
            logger.Warn(message);
        }

        public override void Warn(object message, Exception exception)
        {
            logger.Warn(message, exception);
        }

        public override void WarnFormat(string format, params object[] args)
        {
            logger.WarnFormat(format, args);
        }

        #endregion
    }
}
