namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// DAO interface for saving data
	/// </summary>
	/// <typeparam name="TObj">DAO type</typeparam>
	public interface IWritable<TObj> where TObj : class
	{
		/// <summary>
		/// Stores the instance; replaces nothing else on the DAO.
		/// </summary>
		void Save(TObj instance);
	}
}
