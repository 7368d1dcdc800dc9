namespace FoundationLib.Data
{
    /// <summary>
    /// Abstract base for data-access objects. Subclasses must supply a session manager through the
    /// protected constructor.
    /// </summary>
    public abstract class DataAccessObject : IDataAccessObject
    {
        #region Properties

        /// <summary>
        /// Gets an instance of ISessionManager
        /// </summary>
        public ISessionManager SessionManager
        {
            get { return this.sessionManager; }
        }

        #endregion Properties

        #region Methods

        #region Constructor

        /// <summary>
        /// Private, so a subclass cannot skip passing a session manager.
        /// </summary>
        private DataAccessObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DataAccessObject class.
        /// </summary>
        /// <param name="sessionManager">The session manager to use for this DAO instance.</param>
        protected DataAccessObject(ISessionManager sessionManager) : this()
        {
            this.sessionManager = sessionManager;
        }

        #endregion Constructor

        private ISessionManager sessionManager;

        #endregion Methods
    }
}
