using NHibernate;

namespace FoundationLib.Data.NHibernate
{
    /// <summary>
    /// NHibernate implementation of the ITransaction interface.
    /// </summary>
    public class NHibernateTransactionProxy : ITransaction
    {
        #region ITransaction Methods

        /// <summary>
        /// Initializes a new instance of the NHibernateTransactionProxy class.
        /// </summary>
        /// <param name="tran">An instance.</param>
        public NHibernateTransactionProxy(global::NHibernate.ITransaction tran)
        {
            // The transaction is wrapped, not copied. Commit and rollback act on the session's own
            // transaction, which other proxies over it also see.
            transaction = tran;
        }

        /// <summary>
        /// Commit the given transaction.
        /// </summary>
        public void Commit()
        {
            // Under Auto or Commit flush mode, the session is flushed first, so pending changes
            // are written here.
            transaction.Commit();
        }

        /// <summary>
        /// Rollback the given transaction.
        /// </summary>
        public void Rollback()
        {
            transaction.Rollback();
        }

        #endregion ITransaction Methods

        #region Data Members

        private global::NHibernate.ITransaction transaction;

        #endregion Data Members
    }
}
