/*
 * Base for business loggers, leaving how a LogItem is recorded to subclasses.
 */
namespace FoundationLib.Elrinor.Logging
{
    public abstract class BusinessLogger : IBusinessLogger
    {
        public abstract void Log(LogItem item);
    }
}
