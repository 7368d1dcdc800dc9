/*
 * Abstract base for the entries that business loggers record.
 */
namespace FoundationLib.Elrinor.Logging
{
    public abstract class LogItem
    {
        protected LogItem()
        {
        }
    }
}
