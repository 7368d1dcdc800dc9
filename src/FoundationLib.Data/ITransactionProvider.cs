using System.Data;

namespace FoundationLib.Data
{
    /// <summary>
    /// Provides an interface for objects that can provide us with a transaction
    /// </summary>
    public interface ITransactionProvider
    {
        /// <summary>
        /// Gives the session's current transaction, which may be inactive. The Begin overloads
        /// start a new one.
        /// </summary>
        ITransaction Transaction { get; }
        ITransaction BeginTransaction();
        ITransaction BeginTransaction(IsolationLevel isolationLevel);
    }
}
