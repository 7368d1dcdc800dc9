using System;

namespace FoundationLib.Elrinor.Data
{
	/// <summary>
	/// Session manager
	/// </summary>
	public interface ISessionManager : IDisposable
	{
		/// <summary>
		/// Retrieves the current Session.
		/// </summary>
		ISession Session { get; }

		/// <summary>
		/// Binds the current "context" to the session.
		/// </summary>
		/// <returns>Session instance bound to the context</returns>
		ISession Bind();
		/// <summary>
		/// Unbinds the session from the current "context".
		/// </summary>
		/// <returns>Session instance, now unbound from the context</returns>
		ISession Unbind();

		/// <summary>
		/// Closes the Session.
		/// </summary>
		void Close();
	}
}
