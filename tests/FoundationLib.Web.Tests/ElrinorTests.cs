/*
 * Tests the Elrinor layer: one-time bootstrapper creation and factory caching, configured
 * authorisation services, named containers feeding domain events, configured loggers, and the
 * collection of broken rules. The fixtures here are the types that configuration names or that the
 * tests pass to these APIs. EventTypeFilterListener keeps the last trace event as one string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FoundationLib.Elrinor;
using FoundationLib.Elrinor.Authorisation;
using FoundationLib.Elrinor.DependencyInjection;
using FoundationLib.Elrinor.Events;
using FoundationLib.Elrinor.Logging;
using FoundationLib.Elrinor.Rules;
using FoundationLib.Tests;
using Xunit;

namespace FoundationLib.Web.Tests
{
    public class LocalAuthorisation : AuthorisationService
    {
        public override bool Authorise(string username, string password)
        {
            return username == "alice" && password == "secret";
        }
    }

    public class AuditLogger : BusinessLogger
    {
        public readonly List<LogItem> Items = new List<LogItem>();
        public override void Log(LogItem item) { Items.Add(item); }
    }

    public class AppBootstrapper : Bootstrapper
    {
        public int SetUps;
        public int Resolves;

        protected override void SetUp() { SetUps++; }

        protected override T ResolveFactory<T>()
        {
            Resolves++;
            // Builds a list only for List<string> and returns null for any other type. Resolves
            // counts each call, so the test can see which results the bootstrapper caches.
            return typeof(T) == typeof(List<string>) ? new List<string> { "made" } as T : null;
        }

        public override void Dispose() { }
    }

    public class AppBootstrapperFactory : IBootstrapperFactory
    {
        public int Creates;
        public Bootstrapper Create() { Creates++; return new AppBootstrapper(); }
    }

    public class Ordered : DomainEvent { }
    public class OrderedHandler : IDomainEventHandler<Ordered>
    {
        public int Count;
        /// <summary>
        /// Sets Handled so that callbacks running afterwards can tell that this handler ran first.
        /// </summary>
        public void Handle(Ordered args) { Count++; args.Handled = true; }
    }

    public class Rule : RuleBase
    {
        private readonly bool valid;
        /// <summary>
        /// The base receives the id, the message resource name "Rule" followed by the id, and the
        /// category "Order".
        /// </summary>
        public Rule(int id, bool valid) : base(id, "Rule" + id, "Order") { this.valid = valid; }
        public override bool IsValid { get { return valid; } }
    }

    public class ElrinorTests
    {
        [Fact]
        public void BootstrapperIsCreatedAndSetUpOnceAndCachesFactories()
        {
            // Current throws until a bootstrapper has been created, and CreateInstance rejects a
            // null factory.
            Assert.Throws<InvalidOperationException>(() => Bootstrapper.Current);
            Assert.Throws<ArgumentNullException>(() => Bootstrapper.CreateInstance(null));

            var factory = new AppBootstrapperFactory();
            Bootstrapper.CreateInstance(factory);
            // A second CreateInstance creates nothing new, so Creates and SetUps both stay at 1.
            Bootstrapper.CreateInstance(factory);

            var current = Assert.IsType<AppBootstrapper>(Bootstrapper.Current);
            Assert.Equal(1, factory.Creates);
            Assert.Equal(1, current.SetUps);

            // The list is resolved once and then cached, but a null result is not cached, so both
            // string lookups resolve again: 1 + 2 = 3 calls.
            Assert.Same(current.Factory<List<string>>(), current.Factory<List<string>>());
            Assert.Equal("made", current.Factory<List<string>>().Single());
            Assert.Null(current.Factory<string>());
            Assert.Null(current.Factory<string>());
            Assert.Equal(3, current.Resolves);
        }

        [Fact]
        public void AuthorisationManagerGivesTheConfiguredService()
        {
            // "local" is a configured service whose BaseDn and Port come from configuration. An
            // unknown name gives null.
            IAuthorisationService service = AuthorisationManager.ServiceFor("local");

            Assert.IsType<LocalAuthorisation>(service);
            Assert.Equal("ou=people", service.Configuration.BaseDn);
            Assert.Equal(1389, service.Configuration.Port);
            Assert.True(service.Authorise("alice", "secret"));
            Assert.False(service.Authorise("alice", "guess"));
            Assert.Null(AuthorisationManager.ServiceFor("notAService"));
        }

        [Fact]
        public void ContainerManagerCreatesContainersForDomainEvents()
        {
            // "events" yields a TestContainer that is already initialised, and "main" is the
            // default container. An unknown name throws KeyNotFoundException rather than returning
            // null.
            var events = Assert.IsType<TestContainer>(ContainerManager.GetContainer("events"));
            Assert.True(events.Initialised);
            Assert.Same(ContainerManager.GetContainer("main"), ContainerManager.DefaultContainer);
            Assert.NotSame(events, ContainerManager.DefaultContainer);
            Assert.Throws<KeyNotFoundException>(() => ContainerManager.GetContainer("missing"));
            Assert.Throws<ArgumentNullException>(() => DomainEvents.Configure(null));

            var handler = new OrderedHandler();
            // DomainEvents finds this handler through the configured container, as the handler
            // count of 1 shows.
            events.Add(handler);
            var seen = new List<bool>();
            DomainEvents.Configure(events);
            // The result [true, false] shows that the container's handler runs before the
            // registered callbacks, and that a callback registered for the base DomainEvent also
            // fires for Ordered. Clear(true) also disposes the configured container, as the last
            // assertion checks.
            DomainEvents.Register<Ordered>(e => seen.Add(e.Handled));
            DomainEvents.Register<DomainEvent>(e => seen.Add(false));
            try
            {
                DomainEvents.Raise(new Ordered());
            }
            finally
            {
                DomainEvents.Clear(true);
            }

            Assert.Equal(1, handler.Count);
            Assert.Equal(new[] { true, false }, seen);
            Assert.True(events.Disposed);
        }

        [Fact]
        public void LogManagerGivesTheConfiguredLoggers()
        {
            ITechnicalLoggerCheck(LogManager.TechnicalLogger);
            Assert.Same(LogManager.TechnicalLogger, LogManager.GetTechnicalLogger("technical"));
            Assert.IsType<AuditLogger>(LogManager.GetBusinessLogger("audit"));
            Assert.Same(LogManager.GetBusinessLogger("audit"), LogManager.GetBusinessLogger("audit"));

            // This configuration sets no default business logger, while the default technical
            // logger is the one named "technical".
            Assert.Null(LogManager.BusinessLogger);
            Assert.Null(LogManager.GetTechnicalLogger("audit"));
            Assert.Null(LogManager.GetBusinessLogger("missing"));
            Assert.Null(LogManager.GetBusinessLogger("notBusiness"));
            Assert.Null(LogManager.GetTechnicalLogger("unknownType"));
        }

        private static void ITechnicalLoggerCheck(FoundationLib.Logging.ITechnicalLogger logger)
        {
            Assert.IsType<FoundationLib.Logging.DefaultTechnicalLogger>(logger);
            Assert.Equal("Elrinor", logger.Configuration.Category);

            // The expected text is source, event type and formatted message: category "Elrinor",
            // type Error, message "failed 7".
            var listener = new EventTypeFilterListener();
            Trace.Listeners.Add(listener);
            try
            {
                logger.ErrorFormat("failed {0}", 7);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Equal("Elrinor Error failed 7", listener.Last);
        }

        [Fact]
        public void RulesCollectBrokenOnesAndKeepLogicalFields()
        {
            var broken = new Rule(2, false);
            // The null entry is skipped, and the method returns how many broken rules it added, in
            // list order.
            var rules = new IRule[] { new Rule(1, true), broken, null, new Rule(3, false) };
            var result = new List<IRule>();

            Assert.Equal(2, RuleBase.CollectBrokenRules(result, rules));
            Assert.Equal(new[] { 2, 3 }, result.Select(r => r.Id));
            Assert.Equal("Rule2", broken.MessageResourceName);
            Assert.Equal("Order", broken.Category);
            Assert.Throws<ArgumentNullException>(() => RuleBase.CollectBrokenRules(null, rules));
            Assert.Throws<ArgumentNullException>(() => RuleBase.CollectBrokenRules(result, null));

            // Adding ignores a name that differs only in case and keeps the first spelling.
            // Removing matches case exactly, so removing "date" does not remove "Date".
            broken.AddLogicalFieldInvolved("Total");
            broken.AddLogicalFieldInvolved("TOTAL");
            broken.AddLogicalFieldInvolved("Date");
            Assert.Equal(new[] { "Total", "Date" }, broken.LogicalFieldsInvolved);
            Assert.True(broken.RemoveLogicalFieldInvolved("Total"));
            Assert.False(broken.RemoveLogicalFieldInvolved("date"));
            broken.ClearLogicalFieldsInvolved();
            Assert.Empty(broken.LogicalFieldsInvolved);
        }
    }

    public class EventTypeFilterListener : TraceListener
    {
        public string Last;

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Each event overwrites the previous one, so only the latest is kept.
            Last = source + " " + eventType + " " + message;
        }

        public override void Write(string message) { }
        public override void WriteLine(string message) { }
    }
}
