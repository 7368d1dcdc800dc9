using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Diagnostics;

namespace FoundationLib.Logging
{
    /// <summary>
    /// Provides technical logging functionality.
    /// </summary>
    public class DefaultTechnicalLogger : TechnicalLogger
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultTechnicalLogger" /> class.
        /// </summary>
        public DefaultTechnicalLogger()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">The type.</param>
        /// <returns>Log entry</returns>
        private LogEntry CreateEntry(object message, TraceEventType type)
        {
            // Builds an Enterprise Library entry; the severity chosen by each public method maps
            // Debug to Verbose and Fatal to Critical.
            LogEntry entry = new LogEntry();
            // A null message is logged as "Unknown" rather than failing on ToString.
            entry.Message = (message != null) ? message.ToString() : "Unknown";
            // Severity is the only level information carried; filtering by level is left to the
            // Enterprise Library configuration.
            entry.Severity = type;

            // The category is added only when configured and non-blank, so unconfigured loggers
            // write with no category of their own.
            if (this.Configuration != null && !String.IsNullOrWhiteSpace(this.Configuration.Category))
                entry.Categories.Add(this.Configuration.Category);

            return entry;
        }

        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">The type.</param>
        /// <param name="ex">The exception.</param>
        /// <returns>Log entry</returns>
        private LogEntry CreateEntry(object message, TraceEventType type, Exception ex)
        {
            // Reuses the plain overload so null-message and category handling stay identical.
            LogEntry entry = CreateEntry(message, type);            
            // Exception text follows the message after a blank line, e.g. "Failed" becomes
            // "Failed", an empty line, then the exception's ToString. A null exception adds
            // nothing.
            if (ex != null)
                entry.Message = entry.Message + Environment.NewLine + Environment.NewLine + ex.ToString();
            
            return entry;
        }

        /// <summary>
        /// Writes the entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        private void WriteEntry(LogEntry entry)
        {
            // Skips the write entirely when logging is globally disabled, avoiding the cost of
            // dispatching the entry.
            if (Logger.IsLoggingEnabled())
            {
                Logger.Writer.Write(entry);
            }
        }

        #region ITechnicalLogger Members

        /// <summary>
        /// Debugs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Debug(object message)
        {
            WriteEntry(CreateEntry(message, TraceEventType.Verbose));
        }

        /// <summary>
        /// Debugs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception that caused this log record.</param>
        public override void Debug(object message, Exception exception)
        {
			WriteEntry(CreateEntry(message, TraceEventType.Verbose, exception));
		}

        /// <summary>
        /// Debugs the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public override void DebugFormat(string format, params object[] args)
        {
            // String.Format throws on a null format or placeholders beyond args, before anything
            // is written.
            WriteEntry(CreateEntry(String.Format(format, args), TraceEventType.Verbose));
        }

        /// <summary>
        /// Errors the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Error(object message)
        {
            WriteEntry(CreateEntry(message, TraceEventType.Error));
        }

        /// <summary>
        /// Errors the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public override void Error(object message, Exception exception)
        {
			WriteEntry(CreateEntry(message, TraceEventType.Error, exception));
		}

        /// <summary>
        /// Errors the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public override void ErrorFormat(string format, params object[] args)
        {
            WriteEntry(CreateEntry(String.Format(format, args), TraceEventType.Error));
        }

        /// <summary>
        /// Fatals the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Fatal(object message)
        {
            WriteEntry(CreateEntry(message, TraceEventType.Critical));
        }

        /// <summary>
        /// Fatals the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public override void Fatal(object message, Exception exception)
        {
			WriteEntry(CreateEntry(message, TraceEventType.Critical, exception));
		}

        /// <summary>
        /// Fatals the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public override void FatalFormat(string format, params object[] args)
        {
			WriteEntry(CreateEntry(String.Format(format, args), TraceEventType.Critical));
        }

        /// <summary>
        /// Infoes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Info(object message)
        {
            WriteEntry(CreateEntry(message, TraceEventType.Information));
        }

        /// <summary>
        /// Infoes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public override void Info(object message, Exception exception)
        {
			WriteEntry(CreateEntry(message, TraceEventType.Information, exception));
		}

        /// <summary>
        /// Infoes the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public override void InfoFormat(string format, params object[] args)
        {
            WriteEntry(CreateEntry(String.Format(format, args), TraceEventType.Information));
        }

        /// <summary>
        /// Warns the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Warn(object message)
        {
            WriteEntry(CreateEntry(message, TraceEventType.Warning));
        }

        /// <summary>
        /// Warns the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public override void Warn(object message, Exception exception)
        {
			WriteEntry(CreateEntry(message, TraceEventType.Warning, exception));
		}

        /// <summary>
        /// Warns the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public override void WarnFormat(string format, params object[] args)
        {
			WriteEntry(CreateEntry(String.Format(format, args), TraceEventType.Warning));
        }

        #endregion

        #endregion
    }
}
