/*
 * Maps the loggerConfiguration section of the application config, whose required loggers element
 * holds add, remove and clear entries collected into a LoggerCollection.
 */
namespace FoundationLib.Elrinor.Logging.Configuration {
    using System.Configuration;


    public class LoggerConfigSection : ConfigurationSection
    {
        const string SECTION_NAME = "loggerConfiguration";

        public static LoggerConfigSection FromConfiguration()
        {
            // Null when the section is missing or of another type; LogManager then hands out no
            // loggers.
            return ConfigurationManager.GetSection(SECTION_NAME) as LoggerConfigSection;
        }

        [ConfigurationProperty("loggers", IsRequired = true)]
        [ConfigurationCollection(typeof(LoggerCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public LoggerCollection Loggers
        {
            get
            {
                return this["loggers"] as LoggerCollection;
            }
        }
    }
}
