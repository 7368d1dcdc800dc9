using System;
using System.Linq;

namespace FoundationLib.Data
{
    /// <summary>
    /// Defines the interface for an NHibernate session.
    /// </summary>
    public interface ISession : ITransactionProvider, IDisposable
    {
        /// <summary>
        /// Close this session instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Flush this session.
        /// </summary>
        void Flush();

        /// <summary>
        /// Save the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to save.</param>
        void Save(object instance);

        /// <summary>
        /// Delete the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to delete.</param>
        void Delete(object instance);

        /// <summary>
        /// Remove this instance from the session cache. 
        /// Changes to the instance will not be synchronized 
        /// with the database.
        /// </summary>
        /// <param name="instance">The object instance to evict.</param>
        void Evict(object instance);

        /// <summary>
        /// Update the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to update.</param>
        void Update(object instance);

        /// <summary>
        /// Save or update the given instance to the current session.
        /// </summary>
        /// <param name="instance">The object instance to save or update.</param>
        void SaveOrUpdate(object instance);

        /// <summary>
        /// Determine if this session contains the given instance.
        /// </summary>
        /// <param name="instance">The object instance to determine if this session contains it.</param>
        /// <returns>True if the instance exists, false otherwise.</returns>
        bool Contains(object instance);

        /// <summary>
        /// Return the query results of the IQueryable with System
        /// Libaray Query extensions applied to the results.
        /// </summary>
        /// <typeparam name="T">A type in IQueryable.</typeparam>
        /// <returns>A collection containing all elements of IQueryable</returns>
        IQueryable<T> Query<T>();
    }
}
