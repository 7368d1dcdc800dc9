namespace FoundationLib.Data
{
    /// <summary>
    /// Common contract for data-access objects: each exposes the session manager it works through.
    /// </summary>
    public interface IDataAccessObject
    {
        #region Properties

        /// <summary>
        /// Gets the ISessionManager.
        /// </summary>
        ISessionManager SessionManager { get; }

        #endregion Properties
    }
}
