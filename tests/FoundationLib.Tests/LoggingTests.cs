/*
 * Tests LogManager's lookups of configured loggers, DefaultTechnicalLogger's output to
 * System.Diagnostics tracing, and Log4NetLogger's forwarding to log4net. AuditLogger and
 * SlowLogger are business-logger types that configuration names. CapturingListener records only
 * trace events whose message contains a marker chosen by each test, so trace output from other
 * code does not disturb the assertions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FoundationLib.Logging;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;

namespace FoundationLib.Tests
{
    public class AuditLogger : BusinessLogger
    {
        public override void Log(LogItem item) { }
    }

    // Takes a while to create, so that concurrent first calls overlap.
    public class SlowLogger : BusinessLogger
    {
        public SlowLogger() { Thread.Sleep(200); }
        public override void Log(LogItem item) { }
    }

    // Keeps the trace events whose message holds a marker.
    public class CapturingListener : TraceListener
    {
        private readonly string marker;
        /// <summary>
        /// Holds one tuple per recorded event: the trace source, the event type and the message.
        /// </summary>
        public readonly List<Tuple<string, TraceEventType, string>> Events = new List<Tuple<string, TraceEventType, string>>();

        public CapturingListener(string marker) { this.marker = marker; }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // The lock stops trace calls arriving from several threads from corrupting the list.
            if (message.Contains(marker))
                lock (Events) Events.Add(Tuple.Create(source, eventType, message));
        }

        /// <summary>
        /// Write and WriteLine are abstract on TraceListener, and they are left empty so that only
        /// TraceEvent calls are recorded.
        /// </summary>
        public override void Write(string message) { }
        public override void WriteLine(string message) { }
    }

    public class LoggingTests
    {
        [Fact]
        public void LogManagerGivesConfiguredLoggersByNameAndDefault()
        {
            // The name "technical" maps to a DefaultTechnicalLogger whose category is "Technical".
            // The default TechnicalLogger is that same instance.
            var technical = LogManager.GetTechnicalLogger("technical");
            Assert.IsType<DefaultTechnicalLogger>(technical);
            Assert.Equal("Technical", technical.Configuration.Category);
            Assert.Same(technical, LogManager.TechnicalLogger);

            var audit = LogManager.GetBusinessLogger("audit");
            Assert.IsType<AuditLogger>(audit);
            Assert.Same(audit, LogManager.BusinessLogger);

            // An unknown name, a name of the other logger kind, and the entries named
            // "notTechnical" and "unknownType" all yield null rather than an exception.
            Assert.Null(LogManager.GetTechnicalLogger("missing"));
            Assert.Null(LogManager.GetTechnicalLogger("audit"));
            Assert.Null(LogManager.GetBusinessLogger("technical"));
            Assert.Null(LogManager.GetTechnicalLogger("notTechnical"));
            Assert.Null(LogManager.GetBusinessLogger("unknownType"));

            // Four long-running tasks get their own threads, so their first calls overlap during
            // SlowLogger's slow construction. Distinct leaving a single element means all four
            // received one shared instance.
            var firstCalls = Enumerable.Range(0, 4).Select(i => Task.Factory.StartNew(() => LogManager.GetBusinessLogger("slow"), TaskCreationOptions.LongRunning)).ToArray();
            Assert.Single(Task.WhenAll(firstCalls).Result.Distinct());
        }

        [Fact]
        public void DefaultTechnicalLoggerWritesEachLevelToTracing()
        {
            // A fresh GUID marker keeps events from any other logger or test out of the capture.
            string marker = Guid.NewGuid().ToString();
            var listener = new CapturingListener(marker);
            Trace.Listeners.Add(listener);
            try
            {
                ITechnicalLogger logger = LogManager.GetTechnicalLogger("technical");
                var error = new InvalidOperationException("broken " + marker);
                // Mixes levels and overloads in an order that the expected list below follows one
                // to one: Debug becomes Verbose, Info becomes Information, Warn becomes Warning,
                // Error stays Error and Fatal becomes Critical.
                logger.Debug(marker);
                logger.Info(marker, error);
                logger.WarnFormat("{0} warn", marker);
                logger.Error(marker);
                logger.ErrorFormat("{0} error", marker);
                logger.Fatal(marker, error);
                logger.DebugFormat("{0}", marker);
                logger.InfoFormat("{0}", marker);
                logger.Warn(marker, error);
                logger.FatalFormat("{0}", marker);
                logger.Debug(marker, error);
                logger.Error(marker, error);
                logger.Info(marker);
                logger.Warn(marker);
                logger.Fatal(marker);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // The trace source is the logger's configured category.
            Assert.All(listener.Events, e => Assert.Equal("Technical", e.Item1));
            Assert.Equal(new[] { TraceEventType.Verbose, TraceEventType.Information, TraceEventType.Warning, TraceEventType.Error, TraceEventType.Error,
                TraceEventType.Critical, TraceEventType.Verbose, TraceEventType.Information, TraceEventType.Warning, TraceEventType.Critical,
                TraceEventType.Verbose, TraceEventType.Error, TraceEventType.Information, TraceEventType.Warning, TraceEventType.Critical },
                listener.Events.Select(e => e.Item2));
            // A plain message passes through unchanged and a format fills its placeholders. With
            // an exception attached, the message is followed by two newlines and then the
            // exception text.
            Assert.Equal(marker, listener.Events[0].Item3);
            Assert.Equal(marker + " warn", listener.Events[2].Item3);
            Assert.StartsWith(marker + Environment.NewLine + Environment.NewLine + "System.InvalidOperationException: broken", listener.Events[1].Item3);
        }

        [Fact]
        public void DefaultTechnicalLoggerWritesUnknownForANullMessage()
        {
            // A null message is written as "Unknown". A logger constructed directly, with no
            // configuration, traces with an empty source.
            var listener = new CapturingListener("Unknown");
            Trace.Listeners.Add(listener);
            try
            {
                new DefaultTechnicalLogger().Warn(null);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Equal(Tuple.Create("", TraceEventType.Warning, "Unknown"), listener.Events.Single());
        }

        [Fact]
        public void Log4NetLoggerPassesEachLevelToLog4Net()
        {
            // A repository named by a fresh GUID keeps this appender separate from any other
            // log4net setup. MemoryAppender keeps the events in arrival order.
            var repository = log4net.LogManager.CreateRepository(Guid.NewGuid().ToString());
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(repository, appender);
            var logger = new Log4NetLogger(log4net.LogManager.GetLogger(repository.Name, "log4net"));
            var error = new InvalidOperationException("broken");

            logger.Debug("d");
            logger.Info("i", error);
            logger.WarnFormat("w{0}", 1);
            logger.Error("e");
            logger.FatalFormat("f{0}", 2);
            logger.DebugFormat("d{0}", 3);
            logger.InfoFormat("i{0}", 4);
            logger.ErrorFormat("e{0}", 5);
            logger.Fatal("f", error);
            logger.Warn("w");
            logger.Debug("d", error);
            logger.Info("i");
            logger.Warn("w", error);
            logger.Error("e", error);
            logger.Fatal("f");

            var events = appender.GetEvents();
            Assert.Equal(new[] { "d", "i", "w1", "e", "f2", "d3", "i4", "e5", "f", "w", "d", "i", "w", "e", "f" }, events.Select(e => e.RenderedMessage));
            // Joins the first letter of each level name. For example, Debug, Info and Warn give
            // "DIW", mirroring the order of the calls above.
            Assert.Equal("DIWEFDIEFWDIWEF", string.Concat(events.Select(e => e.Level.Name[0])));
            Assert.Same(error, events[1].ExceptionObject);
            // Five of the calls pass the exception, and each of those events carries that same
            // object.
            Assert.Equal(5, events.Count(e => e.ExceptionObject == error));
            Assert.Throws<ArgumentNullException>(() => new Log4NetLogger(null));
        }
    }
}
