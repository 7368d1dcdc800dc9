/*
 * Base for data access objects that holds the session manager given by subclasses; the private
 * parameterless constructor makes them go through the one that takes it.
 */
namespace FoundationLib.Elrinor.Data
{
    public abstract class DataAccessObject : IDataAccessObject
    {
        private ISessionManager sessionManager;

        private DataAccessObject() { }

        protected DataAccessObject(ISessionManager sessionManager)
            : this()
        {
            this.sessionManager = sessionManager;
        }

        public ISessionManager SessionManager
        {
            get { return this.sessionManager; }
        }
    }

}
