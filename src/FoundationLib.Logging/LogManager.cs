using FoundationLib.Logging.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FoundationLib.Logging
{
    /// <summary>
    /// Provides <see cref="ITechnicalLogger"/> and <see cref="IBusinessLogger"/> instances.
    /// </summary>
    public static class LogManager
    {
        #region Constants

        /// <summary>
        /// Must equal the LoggerType attribute of configuration entries; comparison is
        /// case-sensitive.
        /// </summary>
        private const string TECH_LOGGER_DISCR = "technical";
        private const string BUSI_LOGGER_DISCR = "business";

        #endregion

        #region Fields

        /// <summary>
        /// Loaded lazily on first use and then kept for the process lifetime; later configuration
        /// changes are not seen.
        /// </summary>
        private static LoggerConfigSection configuration;
        /// <summary>
        /// Cached per implementation type, not per name, so two configured names with the same
        /// implementation share one instance.
        /// </summary>
        private static Dictionary<Type, IBusinessLogger> businessLoggers = new Dictionary<Type, IBusinessLogger>();
        /// <summary>
        /// Because caching is by type, the first name resolved fixes the Configuration of the
        /// shared instance; later names with the same type reuse it.
        /// </summary>
        private static Dictionary<Type, ITechnicalLogger> technicalLoggers = new Dictionary<Type, ITechnicalLogger>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the business logger.
        /// </summary>
        /// <remarks>The default business logger for which the configuration contains an active entry.</remarks>
        [Obsolete("Will be removed in V3.0; use -GetBusinessLogger(string name)- instead.")]
        public static IBusinessLogger BusinessLogger
        {
            get
            {
                if (!EnsureConfigLoaded())
                    return null;

                // Takes the first business entry marked default in configuration order; other
                // defaults are ignored.
                LoggerConfigElement config = configuration.Loggers.Where(x => x.LoggerType == BUSI_LOGGER_DISCR && x.IsDefault).FirstOrDefault();
                if (config == null)
                    return null;

                // Looks the entry up again by name, so with duplicate names the first matching
                // element is used.
                return CreateLogger(config.Name, config.LoggerType) as IBusinessLogger;
            }
        }

        /// <summary>
        /// Gets the technical logger.
        /// </summary>
        /// <remarks>The default technical logger for which the configuration contains an active entry.</remarks>
        [Obsolete("Will be removed in V3.0; use -GetTechnicalLogger(string name)- instead.")]
        public static ITechnicalLogger TechnicalLogger
        {
            get
            {
                if (!EnsureConfigLoaded())
                    return null;

                LoggerConfigElement config = configuration.Loggers.Where(x => x.LoggerType == TECH_LOGGER_DISCR && x.IsDefault).FirstOrDefault();
                if (config == null)
                    return null;

                return CreateLogger(config.Name, config.LoggerType) as ITechnicalLogger;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ensures the configuration was loaded.
        /// </summary>
        /// <returns></returns>
        private static bool EnsureConfigLoaded()
        {
            // A missing section leaves configuration null, so the lookup is retried on every call
            // until it appears.
            if (configuration == null)
                configuration = LoggerConfigSection.FromConfiguration();

            return configuration != null;
        }

        /// <summary>
        /// Tries to resolve a configured logger's type.
        /// </summary>
        /// <param name="element">The logger configuration.</param>
        /// <returns>Type of the logger</returns>
        private static Type ResolveLoggerType(LoggerConfigElement element)
        {
            // For an unknown LoggerType the discriminator stays null and no type implements it, so
            // the entry resolves to null.
            Type discriminator = null;
            if (element.LoggerType == TECH_LOGGER_DISCR)
                discriminator = typeof(ITechnicalLogger);
            else if (element.LoggerType == BUSI_LOGGER_DISCR)
                discriminator = typeof(IBusinessLogger);

            // Implementation must be an assembly-qualified name unless the type is in the calling
            // assembly or mscorlib; failures return null instead of throwing.
            var type = Type.GetType(element.Implementation, false);
            // Only types implementing the interface named by the discriminator are accepted, so a
            // technical type under a business entry is rejected.
            if (type == null || !type.GetInterfaces().Contains(discriminator))
                return null;

            return type;
        }

        /// <summary>
        /// Creates the logger.
        /// </summary>
        /// <param name="name">Name of the logger.</param>
        /// <param name="type">Type of the logger.</param>
        /// <returns>Logger instance</returns>
        private static object CreateLogger(string name, string type)
        {
            // Every failure in this method yields null rather than an exception, so callers must
            // null-check the logger.
            if (!EnsureConfigLoaded())
                return null;

            var config = configuration.Loggers.Where(x => x.Name == name).FirstOrDefault();
            if (config == null)
                return null;

            // Guards against a name that exists but belongs to the other logger kind.
            if (config.LoggerType != type)
                return null;
            
            var loggerType = ResolveLoggerType(config);
            if (loggerType == null)
                return null;

            if (type == TECH_LOGGER_DISCR)
            {
                // The cache is locked while it is checked and filled, so concurrent first calls
                // create one logger.
                lock (technicalLoggers)
                {
                    if (!technicalLoggers.ContainsKey(loggerType))
                    {
                        // Needs a public parameterless constructor; a type without one throws
                        // MissingMethodException here.
                        var logger = Activator.CreateInstance(loggerType) as ITechnicalLogger;
                        // Configuration is injected before caching, so the cached instance always
                        // has the entry it was first created for.
                        logger.Configuration = config;

                        technicalLoggers.Add(loggerType, logger);
                    }
                    return technicalLoggers[loggerType];
                }
            }
            else if (type == BUSI_LOGGER_DISCR)
            {
                lock (businessLoggers)
                {
                    if (!businessLoggers.ContainsKey(loggerType))
                    {
                        // No configuration is passed to business loggers, and those needing a
                        // data-access object must obtain it themselves.
                        var logger = Activator.CreateInstance(loggerType) as IBusinessLogger;
                        businessLoggers.Add(loggerType, logger);
                    }

                    return businessLoggers[loggerType];
                }
            }
            
            return null;
        }

        /// <summary>
        /// Gets the business logger.
        /// </summary>
        /// <param name="name">The logger's name name.</param>
        /// <returns>Business logger (singleton)</returns>
        public static IBusinessLogger GetBusinessLogger(string name)
        {
            return CreateLogger(name, BUSI_LOGGER_DISCR) as IBusinessLogger;
        }

        /// <summary>
        /// Gets the technical logger.
        /// </summary>
        /// <param name="name">The logger's name name.</param>
        /// <returns>Technical logger (singleton)</returns>
        public static ITechnicalLogger GetTechnicalLogger(string name)
        {
            return CreateLogger(name, TECH_LOGGER_DISCR) as ITechnicalLogger;
        }

        #endregion
    }
}
