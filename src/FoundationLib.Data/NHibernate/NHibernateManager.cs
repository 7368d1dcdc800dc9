namespace FoundationLib.Data.NHibernate
{
    /// <summary>
    /// Provides access to ISessionManager. 
    /// </summary>
    public static class NHibernateManager
    {
        #region Properties

        /// <summary>
        /// This property used to Get/Set SessionManager.
        /// </summary>
        public static ISessionManager SessionManager
        {
            get
            {
                // One shared manager is created on first read, under a lock so that concurrent
                // first reads create one. Its constructor reads the configuration, so a missing
                // section throws here.
                lock (syncRoot)
                {
                    if (sessionManager == null)
                    {
                        sessionManager = new NHibernateSessionManager();
                    }
                }
                return sessionManager;
            }
        }

        #endregion Properties

        #region Data Members

        private static ISessionManager sessionManager = null;
        private static readonly object syncRoot = new object();

        #endregion Data Members
    }
}
