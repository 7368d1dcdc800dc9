using System.Configuration;

namespace FoundationLib.Logging.Configuration
{
    /// <summary>
    /// Represents a configuration section for the logger.
    /// </summary>
    public class LoggerConfigSection : ConfigurationSection
    {
        #region Constants

        /// <summary>
        /// Must match the section name declared in the application's configSections, otherwise
        /// FromConfiguration finds nothing.
        /// </summary>
        private const string SECTION_NAME = "loggerConfiguration";

        #endregion

        #region Properties

        /// <summary>
        /// Gets the loggers.
        /// </summary>
        /// <value>
        /// The loggers.
        /// </value>
        [ConfigurationCollection(typeof(LoggerCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        [ConfigurationProperty("loggers", IsRequired = true)]
        public LoggerCollection Loggers { get { return base["loggers"] as LoggerCollection; } }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerConfigSection" /> class.
        /// </summary>
        public LoggerConfigSection()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// From the default configuration (section).
        /// </summary>
        /// <returns>Logger configuration section</returns>
        public static LoggerConfigSection FromConfiguration()
        {
            // Returns null when the section is absent or has another type; LogManager treats null
            // as "no loggers configured" rather than throwing.
            return ConfigurationManager.GetSection(SECTION_NAME) as LoggerConfigSection;
        }

        #endregion
    }
}
