namespace FoundationLib.Data
{
    /// <summary>
    /// This interface provides a declaration for retrieving data from the database.
    /// For the sake of convenience we will implement this interface for any
    /// DataAccessObject that supports Read operations or any IDataAccessProvider can be adapted by to implement
    /// this interface
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key</typeparam>
    /// <typeparam name="TObj">The type of the persistence object</typeparam>
    public interface IReadable<TKey, TObj> where TObj : class
    {
        #region Methods

        /// <summary>
        /// Gets a persistence object based on its unique identifier or primary key.
        /// </summary>
        /// <param name="key">the unique identifier or primary key of the persistent instance to be retrieved from the database</param>
        /// <returns>the retrieved instance</returns>
        TObj FromKey(TKey key);

        #endregion Methods
    }
}
