/*
 * Process-wide singleton base that a factory creates and sets up once, then serves factory objects
 * cached by requested type. Subclasses supply how each factory is resolved, how setup runs and how
 * disposal works.
 */
namespace FoundationLib.Elrinor {
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    // Simple, bootstrapper that builds concrete types
    // and their dependencies into an object graph
    public abstract class Bootstrapper : IDisposable
    {
        /// <summary>
        /// Cache from requested type to resolved factory; only non-null resolutions are stored.
        /// </summary>
        private Dictionary<Type, object> factories = new Dictionary<Type, object>();

        private static Bootstrapper instance;
        
        protected Bootstrapper() { }

        public T Factory<T>()
            where T : class
        {
            Type type = typeof(T);
            object factory = null;

            // On a miss, ResolveFactory is asked; a null result is not cached, so the next request
            // for that type asks again.
            if (!factories.TryGetValue(type, out factory)) {
                factory = ResolveFactory<T>();

                if(factory != null) factories.Add(type, factory);
            }

            return factory as T;
        }

        protected abstract T ResolveFactory<T>()
            where T : class;

        public static void CreateInstance(IBootstrapperFactory factory)
        {
            if(factory == null)
                throw new ArgumentNullException("factory");

            // Only the first call creates and sets up the instance; later calls ignore their
            // factory, though it must still be non-null.
            if(instance == null) {
                instance = factory.Create();
                instance.SetUp();
            }
        }

        protected abstract void SetUp();

        public static Bootstrapper Current
        {
            get
            {
                if(instance == null) {
                    throw new InvalidOperationException("The bootstrapper singleton was not created and cannot be accessed.");
                }

                return instance;
            }
        }

        #region Implementation of IDisposable

        ///<summary>
        ///Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        ///</summary>
        ///<filterpriority>2</filterpriority>
        public abstract void Dispose();

        #endregion
    }
}
