/*
 * Provides a minimal IIocContainer backed by a list. Every Resolve overload ignores its key and
 * arguments and returns the first component of type T, and ResolveAll returns all of them. Flags
 * record whether Initialise and Dispose ran, so tests can check that the managers call them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FoundationLib.Common.DependencyInjection;

namespace FoundationLib.Tests
{
    // The caller's own container, as IocManager and ContainerManager create it from configuration.
    public class TestContainer : IIocContainer
    {
        private readonly List<object> components = new List<object>();

        // Initialise takes a while, as real containers do, and is counted.
        public static int Initialisations;

        public bool Initialised { get; private set; }
        public bool Disposed { get; private set; }

        public void Add(object component) { components.Add(component); }

        public void Initialise() { Thread.Sleep(50); Interlocked.Increment(ref Initialisations); Initialised = true; }

        /// <summary>
        /// First throws InvalidOperationException when no component of type T has been added.
        /// </summary>
        public T Resolve<T>() { return components.OfType<T>().First(); }
        public T Resolve<T>(string key) { return Resolve<T>(); }
        public T Resolve<T>(object arguments) { return Resolve<T>(); }
        public T Resolve<T>(string key, object arguments) { return Resolve<T>(); }
        public T[] ResolveAll<T>() { return components.OfType<T>().ToArray(); }
        public T[] ResolveAll<T>(object arguments) { return ResolveAll<T>(); }

        public void Dispose() { Disposed = true; }
    }
}
