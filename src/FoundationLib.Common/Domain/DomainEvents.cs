/*
 * Dispatches domain events to two kinds of subscriber: handlers resolved from a shared IoC
 * container, then delegates registered through Register. Raise calls the container handlers first,
 * then each stored Action<T> in registration order, skipping delegates of other types.
 */
using FoundationLib.Common.DependencyInjection;
using System;
using System.Collections.Generic;

namespace FoundationLib.Common.Domain
{
    public static class DomainEvents
    {
        /// <summary>
        /// ThreadStatic gives each thread its own list. The initializer runs for only one thread,
        /// so other threads start with null until Register creates a list.
        /// </summary>
        [ThreadStatic]
        private static IList<Delegate> actions = new List<Delegate>();

        private static IIocContainer container;

        public static IIocContainer Container
        {
            get { return container; }
            set { container = value; }
        }

        public static void Clear(bool disposeContainer)
        {
            if (disposeContainer && container != null)
            {
                container.Dispose();
                container = null;
            }

            // Only the calling thread's list is dropped, and both Register and Raise cope with
            // null.
            actions = null;
        }

        public static void Raise<T>(T args) where T : IDomainEvent
        {
            // handle IDomainEventHandler events raised
            if (container != null)
            {
                var handlers = container.ResolveAll<IDomainEventHandler<T>>();

                foreach (var handler in handlers)
                    handler.Handle(args);
            }

            // handle action events raised
            if (actions != null)
            {
                foreach (var del in actions)
                {
                    var action = del as Action<T>;

                    if (action != null)
                        action(args);
                }
            }
        }

        public static void Register<T>(Action<T> handler) where T : IDomainEvent
        {
            if (actions == null)
                actions = new List<Delegate>();

            actions.Add(handler);
        }
    }
}
