using FoundationLib.Data;
using System;

namespace FoundationLib.Logging
{
    /// <summary>
    /// Business logger that persists items through a data-access object supplied by the derived
    /// class.
    /// </summary>
    public abstract class DbBusinessLogger : BusinessLogger
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; derived classes must then
        /// override DataAccessObject or not rely on it.
        /// </summary>
        private IDataAccessObject dataAccessObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbBusinessLogger"/> class.
        /// </summary>
        protected DbBusinessLogger()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbBusinessLogger"/> class.
        /// </summary>
        /// <param name="dao">The object in charge of data access.</param>
        protected DbBusinessLogger(IDataAccessObject dao)
            : this()
        {
            // Rejecting null here means the dao overload never leaves the logger without data
            // access.
            if (dao == null)
                throw new ArgumentNullException("dao");
            this.dataAccessObject = dao;
        }

        /// <summary>
        /// Gets the object providing data access functionality.
        /// </summary>
        public virtual IDataAccessObject DataAccessObject
        {
            // Virtual so derived loggers created without a dao can supply their own.
            get { return this.dataAccessObject; }
        }
    }
}
