namespace FoundationLib.Elrinor.Events {
    using System;
    using System.Collections.Generic;
    using DependencyInjection;
    using Data;
    using IContainer = FoundationLib.Common.DependencyInjection.IIocContainer;


    public abstract class DomainEvent : IDomainEvent
    {
        private bool handled;

        protected DomainEvent() { }

        public bool Handled
        {
            get
            {
                return handled;
            }
            set
            {
                handled = value;
            }
        }
    }

    /// <summary>
    /// Handlers come from the configured container and from delegates registered on this thread.
    /// </summary>
    public static class DomainEvents
    {
        // so any thread doing discovery/registration gets its own separate list
        [ThreadStatic] // so that each thread has its own callbacks
        private static IList<Delegate> actions = new List<Delegate>();

        private static IContainer container;

        public static IContainer Container
        {
            get { return container; }
            private set { container = value; }
        }

        public static void Clear(bool disposeContainer)
        {
            // A disposed container is dropped, so no later Raise resolves handlers from it.
            if(disposeContainer && container != null) {
                container.Dispose();
                container = null;
            }
                
            // Clears only the calling thread's delegates.
            actions = null;
        }
        
        public static void Raise<T>(T args)
            where T : IDomainEvent
        {
            if(container != null) {
                var resolvedHandlers = container.ResolveAll<IDomainEventHandler<T>>();
                foreach (var resolvedHandler in resolvedHandlers)
                    resolvedHandler.Handle(args);
            }
            
            // Action is contravariant, so a delegate registered for a base event type runs too;
            // other delegates in the list are skipped.
            if(actions != null) {
                foreach (var domainAction in actions) {
                    var action = domainAction as Action<T>;
                    if(action != null) action.Invoke(args);
                }
            }
        }

        public static void Register<T>(Action<T> handler)
            where T : IDomainEvent
        {
            if(actions == null) actions = new List<Delegate>();

            actions.Add(handler);
        }

        public static void Configure(IContainer container)
        {
            if(container == null)
                throw new ArgumentNullException("container");

            Container = container;
        }
    }
}
