namespace FoundationLib.Logging
{
    /// <summary>
    /// Base for all items being logged by business loggers.
    /// </summary>
    public abstract class LogItem
    {
    }
}
