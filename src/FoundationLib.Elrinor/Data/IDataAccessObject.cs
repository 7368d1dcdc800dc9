namespace FoundationLib.Elrinor.Data
{
    /// <summary>
    /// Data access object exposing its session manager
    /// </summary>
    public interface IDataAccessObject
    {
		/// <summary>
		/// Gets the session manager
		/// </summary>
        ISessionManager SessionManager { get; }
    }
}
