namespace FoundationLib.Data
{
    /// <summary>
    /// Defines the interface for ITransaction to work with NHibernate.
    /// </summary>
    public interface ITransaction
    {
        /// <summary>
        /// Commit the given transaction.
        /// </summary>
        void Commit();

        /// <summary>
        /// Rollback the given transaction.
        /// </summary>
        void Rollback();
    }
}
