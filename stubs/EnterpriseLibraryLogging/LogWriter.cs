// Stand-in for Enterprise Library's logging block (not served by any registry here): only what
// FoundationLib.Logging calls. Entries are handed on to System.Diagnostics tracing.
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Writes each entry to every trace listener as a trace event: its categories, joined with
    /// ", ", as the source, its severity as the event type and its message as the text.
    /// </summary>
    public class LogWriter
    {
        public void Write(LogEntry entry)
        {
            string source = string.Join(", ", entry.Categories);
            var cache = new TraceEventCache();

            foreach (TraceListener listener in Trace.Listeners)
            {
                if (listener.Filter == null || listener.Filter.ShouldTrace(cache, source, entry.Severity, 0, entry.Message, null, null, null))
                {
                    listener.TraceEvent(cache, source, entry.Severity, 0, entry.Message);
                    if (Trace.AutoFlush)
                        listener.Flush();
                }
            }
        }
    }
}
