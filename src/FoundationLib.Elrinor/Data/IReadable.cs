namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// DAO interface for retrieving data
	/// </summary>
	/// <typeparam name="TKey">DAO primary key type</typeparam>
	/// <typeparam name="TObj">DAO type</typeparam>
	public interface IReadable<TKey, TObj> where TObj : class
	{
		/// <summary>
		/// Retrieves the entity data for the provided key.
		/// </summary>
		/// <param name="key">Primary key</param>
		/// <returns>Entity object</returns>
		TObj FromKey(TKey key);
	}
}
