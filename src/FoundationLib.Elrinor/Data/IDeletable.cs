namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// DAO interface for deleting data
	/// </summary>
	/// <typeparam name="TObj">DAO type</typeparam>
	public interface IDeletable<TObj> where TObj : class
	{
		/// <summary>
		/// Deletes the specified instance.
		/// </summary>
		/// <param name="instance">The instance to be deleted</param>
		void Delete(TObj instance);
	}
}
