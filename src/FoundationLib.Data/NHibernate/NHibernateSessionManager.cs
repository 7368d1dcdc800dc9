using System;
using System.Reflection;

using FoundationLib.Data.NHibernate.Configuration;
using NHibernate.Context;

namespace FoundationLib.Data.NHibernate
{
    /// <summary>
    /// NHibernate implementation of the ISessionManager.
    /// It is used by the NHibernateManager.
    /// </summary>
    public class NHibernateSessionManager : ISessionManager
    {
        #region NHibernate Session Management methods

        /// <summary>
        /// Gets ISession interface proxy.
        /// </summary>
        /// <returns></returns>
        public ISession Session
        {
            get { return Bind(); }
        }

        /// <summary>
        /// Initializes a new instance of the NHibernateSessionManager class.
        /// </summary>
        public NHibernateSessionManager()
        {
            // The configuration is read here so a missing or unreadable section fails at
            // construction, before any session is requested.
            configuration = ReadConfiguration();
        }

        /// <summary>
        /// Reads NHibernate configuration settings.
        /// </summary>
        /// <returns>A NHibernateConfigSection instance if successful, null otherwise.</returns>
        private NHibernateConfigSection ReadConfiguration()
        {
            try
            {
                NHibernateConfigSection sec = NHibernateConfigSection.FromConfiguration();
                if (sec == null)
                {
                    throw new DataAccessException("Failed to read configuration.");
                }
                return sec;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Failed to read configuration.", ex);
            }
        }

        /// <summary>
        /// Initialize SessionFactory instance if not already done.
        /// </summary>
        private void Initialise()
        {
            // The factory is built once per manager. Later calls reuse it until
            // CloseSessionFactory clears it.
            if (sessionFactory != null)
            {
                return;
            }

            try
            {
                NHibernateConfigSection sec = ReadConfiguration();
                //Execute for the initial setup when user loads the application
                if (!String.IsNullOrWhiteSpace(sec.File.Assembly))
                {
                    AssemblyName assembly = new AssemblyName(sec.File.Assembly);
                    sessionFactory = new global::NHibernate.Cfg.Configuration().Configure(
                            Assembly.Load(assembly), sec.File.Resource).BuildSessionFactory();
                }
                else
                {
                    sessionFactory = new global::NHibernate.Cfg.Configuration().Configure(sec.File.Resource
                                                                                    ).BuildSessionFactory();
                }

                // A session is bound as soon as the factory is built. The first Bind then finds it
                // and wraps it rather than opening a second one.
                global::NHibernate.ISession nhSession = sessionFactory.OpenSession();
                nhSession.FlushMode = configuration.File.FlushMode;
                CurrentSessionContext.Bind(nhSession);
            }
            catch (Exception ex)
            {
                // Failures while loading the assembly, parsing the configuration or building the
                // factory surface as DataAccessException with the cause kept.
                throw new DataAccessException("Failed to initialise NHibernate.", ex);
            }
        }

        /// <summary>
        /// Binds an ISession instance to ThreadLocal storage.
        /// It will create new SessionFactory if one is not initialised yet.
        /// </summary>
        /// <returns>An instance of ISession.</returns>
        public ISession Bind()
        {
            // Locked, so that concurrent first binds build one factory.
            lock (syncRoot)
            {
                if (sessionFactory == null)
                {
                    Initialise();
                }
            }

            // CurrentSessionContext needs a current session context class set in the NHibernate
            // configuration. Each call returns a new proxy around the same bound session, so
            // disposing any proxy disposes that shared session.
            if (!CurrentSessionContext.HasBind(sessionFactory))
            {
                global::NHibernate.ISession nhSession = sessionFactory.OpenSession();
                nhSession.FlushMode = configuration.File.FlushMode;
                CurrentSessionContext.Bind(nhSession);
                return new NHibernateSessionProxy(nhSession);
            }
            else
            {
                return new NHibernateSessionProxy(sessionFactory.GetCurrentSession());
            }
        }

        /// <summary>
        /// Unbinds the current ISession instance from the local store.
        /// </summary>
        /// <returns>An instance of ISession if previously bound, null otherwise.</returns>
        public ISession Unbind()
        {
            // Returns null rather than throwing when no factory has been built yet or no session
            // is bound.
            if (sessionFactory == null || CurrentSessionContext.HasBind(sessionFactory) == false)
            {
                return null;
            }

            global::NHibernate.ISession nhSession = CurrentSessionContext.Unbind(sessionFactory);
            return new NHibernateSessionProxy(nhSession);
        }

        /// <summary>
        /// Closes the current ISession instance. This also unbinds the current instance from the ThreadLocal storage.
        /// </summary>
        public void Close()
        {
            // The session is unbound before it is closed, so the context never holds a closed
            // session.
            ISession session = Unbind();
            if (session != null)
            {
                session.Close();
            }
        }

        /// <summary>
        /// Closes the current SessionFactory. This also closes the ISession instance created against it.
        /// </summary>
        private void CloseSessionFactory()
        {
            if (sessionFactory != null)
            {
                try
                {
                    // Close failures are ignored so the factory below is still closed and
                    // released.
                    Close();
                }
                catch (Exception)
                {
                    // ignore exceptions, if any, during Close.
                }

                sessionFactory.Close();
                sessionFactory.Dispose();
                // Resetting to null makes a later Bind build a fresh factory.
                sessionFactory = null;
            }
        }

        #endregion NHibernate Session Management methods

        #region Data Members

        // Furthermore, if you are using nHibernate/ASP.NET, 
        // one SessionFactory-per-Web-application is usually sufficient.
        // see http://nhibernate.sourceforge.net/frequently-asked-questions.html
        private global::NHibernate.ISessionFactory sessionFactory = null;
        private NHibernateConfigSection configuration;
        private readonly object syncRoot = new object();

        #endregion Data Members

        #region IDisposable Implementation

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseSessionFactory();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Implementation
    }
}
