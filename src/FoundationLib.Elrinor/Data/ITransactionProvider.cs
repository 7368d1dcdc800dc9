using System.Data;

namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// A provider of transaction instances
	/// </summary>
	public interface ITransactionProvider
	{
		/// <summary>
		/// Gets the current transaction
		/// </summary>
		ITransaction Transaction { get; }

		/// <summary>
		/// Begins a new transaction
		/// </summary>
		ITransaction BeginTransaction();

		/// <summary>
		/// Begins a new transaction
		/// </summary>
		/// <param name="isolationLevel">The isolation level</param>
		ITransaction BeginTransaction(IsolationLevel isolationLevel);
	}
}
