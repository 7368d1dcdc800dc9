// Stand-in for Enterprise Library's logging block (not served by any registry here): only what
// FoundationLib.Logging calls. Entries are handed on to System.Diagnostics tracing.
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// The static entry point: logging is enabled while tracing has a listener to write to.
    /// </summary>
    public static class Logger
    {
        private static readonly LogWriter writer = new LogWriter();

        public static bool IsLoggingEnabled()
        {
            return Trace.Listeners.Count > 0;
        }

        public static LogWriter Writer
        {
            get { return writer; }
        }
    }
}
