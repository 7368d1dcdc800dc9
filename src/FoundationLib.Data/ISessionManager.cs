using System;

namespace FoundationLib.Data
{
    /// <summary>
    /// ISessionManager is an interface defining how NHibernate sessions are 
    /// managed. This interface and the ISession wrapper interface is the 
    /// only thing a consumer must access when using NHibernate.
    /// </summary>
    public interface ISessionManager : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets an instance of ISession
        /// </summary>
        ISession Session { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Binds an ISession instance to local store.
        /// </summary>
        /// <returns>An instance of ISession.</returns>
        ISession Bind();

        /// <summary>
        /// Unbinds the current ISession instance from local store.
        /// </summary>
        /// <returns>An instance of ISession if previously bound, null otherwise.</returns>
        ISession Unbind();

        /// <summary>
        /// Closes the current ISession instance. This also unbinds the current instance from the local store.
        /// </summary>
        void Close();

        #endregion Methods
    }
}
