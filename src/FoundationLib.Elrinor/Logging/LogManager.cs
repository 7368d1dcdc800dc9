/*
 * Hands out technical and business loggers from the loggerConfiguration section, by name or as the
 * default of each kind. A request loads the section if needed and finds the element. It then
 * checks that the element's LoggerType is the kind asked for and that its Implementation type
 * implements the matching interface. Finally it returns an instance cached per implementation
 * type. A missing section, unknown name, kind mismatch or unusable type yields null.
 */
namespace FoundationLib.Elrinor.Logging {
    using System;
    using System.Collections.Generic;
    using Configuration;
    using System.Linq;
    using ITechnicalLogger = FoundationLib.Logging.ITechnicalLogger;
    using LoggerConfigElement = FoundationLib.Logging.Configuration.LoggerConfigElement;

    public static class LogManager
    {
        /// <summary>
        /// Values of LoggerType that select the kind; the element and the request must carry the
        /// same one.
        /// </summary>
        const string TECH_LOGGER_DISCR = "technical";
        const string BUSI_LOGGER_DISCR = "business";

        /// <summary>
        /// Cached section; it stays null while the section is missing, so each request tries to
        /// load it again.
        /// </summary>
        private static LoggerConfigSection configuration;

        private static bool EnsureConfigLoaded()
        {
            if(configuration == null) {
                configuration = LoggerConfigSection.FromConfiguration();
            }

            return configuration != null;
        }

        /// <summary>
        /// Maps LoggerType to the interface the Implementation type must implement and returns the
        /// type only when it does. For example, a business element whose type implements only
        /// ITechnicalLogger gives null. An unknown LoggerType leaves discrType null, which no
        /// interface list contains, so it also gives null.
        /// </summary>
        private static Type ResolveLoggerType(LoggerConfigElement element)
        {
            // == THESE ASSIGNMENTS COULD BE SETUP IN XML CONFIG SECTIONS ==
            Type discrType = null;
            if (element.LoggerType == TECH_LOGGER_DISCR) {
                discrType = typeof(ITechnicalLogger);
            } else if (element.LoggerType == BUSI_LOGGER_DISCR) {
                discrType = typeof(IBusinessLogger);
            } 

            // Passing false makes an unresolvable type name give null instead of throwing.
            var loggerType = Type.GetType(element.Implementation, false);
            // if type does not implement the specified logger discriminator, invalid logger
            if(loggerType == null || !loggerType.GetInterfaces().Contains(discrType)) {
                return null;
            }
            
            return loggerType;
        }

        /// <summary>
        /// Shared path for named and default requests: type is the kind requested and must equal
        /// the element's own LoggerType.
        /// </summary>
        private static object CreateLogger(string name, string type)
        {
            if(!EnsureConfigLoaded()) {
                return null;
            }

            var element = configuration.Loggers.Where(x => x.Name == name).FirstOrDefault();
            // logger with requested name, not found
            if(element == null) {
                return null;
            }

            // discriminatory type mismatch
            if(element.LoggerType != type) {
                return null;
            }   

            var loggerType = ResolveLoggerType(element);
            if(loggerType == null) {
                return null;
            }

            // Loggers are cached per implementation type, not per name, so two names sharing a
            // type get the same instance and the first element's configuration.
            // Each cache is locked while it is checked and filled, so concurrent first calls
            // create one logger.
            if(type == TECH_LOGGER_DISCR) {
                lock(technicalLoggers) {
                    // don't create multiple loggers
                    if(!technicalLoggers.ContainsKey(loggerType)) {
                        var logger = Activator.CreateInstance(loggerType) as ITechnicalLogger;
                        // Only technical loggers get their config element here, and it is set
                        // once, when the instance is created.
                        logger.Configuration = element;

                        technicalLoggers.Add(loggerType, logger);
                    }

                    return technicalLoggers[loggerType];
                }
            } else if(type == BUSI_LOGGER_DISCR) {
                lock(businessLoggers) {
                    if(!businessLoggers.ContainsKey(loggerType)) {
                        businessLoggers.Add(loggerType, Activator.CreateInstance(loggerType) as IBusinessLogger);
                    }

                    return businessLoggers[loggerType];            
                }
            }
            
            return null;
        }

        /// <summary>
        /// Null when the name is unknown, belongs to a technical logger, or its type is unusable.
        /// </summary>
        public static IBusinessLogger GetBusinessLogger(string name)
        {
            return CreateLogger(name, BUSI_LOGGER_DISCR) as IBusinessLogger;
        }

        public static ITechnicalLogger GetTechnicalLogger(string name)
        {
            return CreateLogger(name, TECH_LOGGER_DISCR) as ITechnicalLogger;
        }

        /// <summary>
        /// Static caches shared across threads; CreateLogger locks each while using it.
        /// </summary>
        private static Dictionary<Type, IBusinessLogger> businessLoggers = new Dictionary<Type, IBusinessLogger>();
        private static Dictionary<Type, ITechnicalLogger> technicalLoggers = new Dictionary<Type, ITechnicalLogger>();

        /// <summary>
        /// Uses the first business element flagged IsDefault and goes through CreateLogger, so the
        /// default shares its cached instance with a request by that element's name.
        /// </summary>
        public static IBusinessLogger BusinessLogger
        {
            get
            {
                if(!EnsureConfigLoaded()) {
                    return null;
                }

                var element = configuration.Loggers.Where(
                    x => x.LoggerType == BUSI_LOGGER_DISCR && x.IsDefault
                    ).FirstOrDefault();

                // no default business logger defined
                if(element == null) {
                    return null;
                }

                return CreateLogger(element.Name, element.LoggerType) as IBusinessLogger;
            }
        }

        /// <summary>
        /// Same as BusinessLogger, for the first technical element flagged IsDefault; null when
        /// none is flagged.
        /// </summary>
        public static ITechnicalLogger TechnicalLogger
        {
            get
            {
                if(!EnsureConfigLoaded()) {
                    return null;
                }

                var element = configuration.Loggers.Where(
                    x => x.LoggerType == TECH_LOGGER_DISCR && x.IsDefault
                    ).FirstOrDefault();

                // no default technical logger defined
                if(element == null) {
                    return null;
                }

                return CreateLogger(element.Name, element.LoggerType) as ITechnicalLogger;
            }
        }
    }
}
