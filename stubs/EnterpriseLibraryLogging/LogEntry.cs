// Stand-in for Enterprise Library's logging block (not served by any registry here): only what
// FoundationLib.Logging calls. Entries are handed on to System.Diagnostics tracing.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One message to log, with its severity and the categories it belongs to.
    /// </summary>
    public class LogEntry
    {
        private ICollection<string> categories = new List<string>();

        public string Message { get; set; }

        public TraceEventType Severity { get; set; }

        public ICollection<string> Categories
        {
            get { return categories; }
            set { categories = value; }
        }
    }
}
