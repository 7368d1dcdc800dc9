using System;
using System.Linq;
using NHibernate;
using NHibernate.Linq;
using System.Data;

namespace FoundationLib.Data.NHibernate
{
    /// <summary>
    /// NHibernate implementation of the ISession interface.
    /// </summary>
    public class NHibernateSessionProxy : ISession
    {
        #region NHibernateSessionProxy Methods

        /// <summary>
        /// Initializes a new instance of the NHibernateSessionProxy class.
        /// </summary>
        /// <param name="session">An instance.</param>
        public NHibernateSessionProxy(global::NHibernate.ISession session)
        {
            // Every member forwards to this session. Several proxies may share one bound session,
            // so any call here affects all of them.
            this.session = session;
        }

        /// <summary>
        /// Closes this session instance.
        /// </summary>
        public void Close()
        {
            // This closes the underlying session for every proxy that shares it, including the one
            // bound to the current context.
            session.Close();
        }

        /// <summary>
        /// Flush this session.
        /// </summary>
        public void Flush()
        {
            session.Flush();
        }

        /// <summary>
        /// Save the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to save.</param>
        public void Save(object instance)
        {
            // Save, Delete, Update and SaveOrUpdate queue changes in the session. SQL is sent on
            // flush, or on commit according to the flush mode.
            session.Save(instance);
        }

        /// <summary>
        /// Delete the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to delete.</param>
        public void Delete(object instance)
        {
            session.Delete(instance);
        }

        /// <summary>
        /// Remove this instance from the session cache. 
        /// Changes to the instance will not be synchronized 
        /// with the database.
        /// </summary>
        /// <param name="instance">The object instance to evict.</param>
        public void Evict(object instance)
        {
            session.Evict(instance);
        }

        /// <summary>
        /// Update the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to update.</param>
        public void Update(object instance)
        {
            session.Update(instance);
        }

        /// <summary>
        /// Save or update the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to save or update.</param>
        public void SaveOrUpdate(object instance)
        {
            session.SaveOrUpdate(instance);
        }

        /// <summary>
        /// Determine if this session contains the given instance.
        /// </summary>
        /// <param name="instance">The object instance to determine if this session contains it.</param>
        /// <returns>True if the instance exists, false otherwise.</returns>
        public bool Contains(object instance)
        {
            return session.Contains(instance);
        }

        /// <summary>
        /// Return the query results of the IQueryable with System
        /// Libaray Query extensions applied to the results.
        /// </summary>
        /// <typeparam name="T">A type in IQueryable.</typeparam>
        /// <returns>A collection containing all elements of IQueryable</returns>
        public IQueryable<T> Query<T>()
        {
            // The query runs only when enumerated, so the session must still be open at that
            // point.
            return session.Query<T>();
        }

        #endregion NHibernateSessionProxy Methods

        #region IDisposable Implementation

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing releases the wrapped session. With the field set to null, any later
                // call on this proxy throws NullReferenceException.
                session.Dispose();
                session = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Implementation

        #region Data Members

        private global::NHibernate.ISession session;

        #endregion Data Members

        #region ITransactionProvider Members

        public ITransaction Transaction
        {
            get
            {
                // Wraps whatever transaction the session currently reports, which need not be
                // active. A new proxy is created on each read.
                return new NHibernateTransactionProxy(session.Transaction);
            }
        }

        public ITransaction BeginTransaction()
        {
            return new NHibernateTransactionProxy(session.BeginTransaction());
        }

        public ITransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level is passed to NHibernate for the underlying database transaction.
            return new NHibernateTransactionProxy(session.BeginTransaction(isolationLevel));
        }

        #endregion
    }
}
