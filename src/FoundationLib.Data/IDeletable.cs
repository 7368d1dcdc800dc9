namespace FoundationLib.Data
{
    /// <summary>
    /// This interface provides a declaration for removing stored data from the database.
    /// For the sake of convenience we can implement this interface for any
    /// DataAccessObject that supports Delete operations.
    ///</summary>
    public interface IDeletable<TObj> where TObj : class
    {
        #region Methods

        /// <summary>
        /// Removes the given persistence object instance from the database.
        /// </summary>
        /// <param name="instance">the persistence object instance to be removed.</param>
        void Delete(TObj instance);

        #endregion Methods
    }
}
