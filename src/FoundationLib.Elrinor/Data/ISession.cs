using System;
using System.Linq;

namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// DataAccess.ISession interface
	/// </summary>
	/// <remarks>
	/// Abstracted for factory support in DAO implementation classes
	/// </remarks>
	public interface ISession : ITransactionProvider, IDisposable
	{
		/// <summary>
		/// Closes the ISession
		/// </summary>
		void Close();
		/// <summary>
		/// Pushes pending changes to the store without closing the session.
		/// </summary>
		void Flush();

		void Save(object instance);
		void Delete(object instance);
		void Evict(object instance);
		void Update(object instance);
		void SaveOrUpdate(object instance);
		bool Contains(object instance);

		/// <summary>
		/// Returns a queryable over stored records of type T in this session.
		/// </summary>
		IQueryable<T> Query<T>();
	}
}
