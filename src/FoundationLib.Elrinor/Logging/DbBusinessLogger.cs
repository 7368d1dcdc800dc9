/*
 * Base for business loggers that write through a data access object, which subclasses either pass
 * in, checked for null, or leave unset through the parameterless constructor.
 */
namespace FoundationLib.Elrinor.Logging {
    using System;
    using Data;

    public abstract class DbBusinessLogger : BusinessLogger
    {
        private IDataAccessObject dataAccessObject;

        protected DbBusinessLogger() { }

        protected DbBusinessLogger(IDataAccessObject dao)
            : this()
        {
            if (dao == null)
                throw new ArgumentNullException("dao");

            dataAccessObject = dao;
        }

        public virtual IDataAccessObject DataAccessObject
        {
            get
            {
                return dataAccessObject;
            }
        }
    }
}
