namespace FoundationLib.Data
{
    /// <summary>
    /// This interface provides a declaration for storing data into the database.
    /// For the sake of convenience we can implement this interface for any
    /// DataAccessObject that supports Save & Update operations
    /// </summary>
    /// <typeparam name="TObj">the persistence object type</typeparam>
    public interface IWritable<TObj> where TObj : class
    {
        #region Methods

        /// <summary>
        /// Perform save or update on the given instance. This method will work based on the implementation of the underlying data provider.
        /// </summary>
        /// <param name="instance">A persistence object instance to be stored in the database.</param>
        void Save(TObj instance);

        #endregion Methods
    }
}
