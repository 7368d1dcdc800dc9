namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// Transaction interface
	/// </summary>
	/// <remarks>
	/// Abstracted for factory support in DAO implementation classes
	/// </remarks>
	public interface ITransaction
	{
		/// <summary>
		/// Commits the Transaction.
		/// </summary>
		void Commit();

		/// <summary>
		/// Rolls the Transaction back.
		/// </summary>
		void Rollback();
	}
}
