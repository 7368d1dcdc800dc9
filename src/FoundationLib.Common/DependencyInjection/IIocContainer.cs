using System;

namespace FoundationLib.Common.DependencyInjection
{
    /// <summary>
    /// Represents an inversion of control container for performing
    /// dependency injection operations
    /// </summary>
    public interface IIocContainer : IDisposable
    {
        /// <summary>
        /// Initialises the container components
        /// </summary>
        void Initialise();

        /// <summary>
        /// The key overloads pick a named registration; the arguments object supplies constructor
        /// values, as the shared signatures show.
        /// </summary>
        T Resolve<T>();

        T Resolve<T>(string key);

        T Resolve<T>(object arguments);

        T Resolve<T>(string key, object arguments);

        T[] ResolveAll<T>();

        T[] ResolveAll<T>(object arguments);
    }
}
