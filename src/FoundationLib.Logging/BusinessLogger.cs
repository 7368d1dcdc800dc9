namespace FoundationLib.Logging
{
    /// <summary>
    /// Base for all business loggers.
    /// </summary>
    public abstract class BusinessLogger : IBusinessLogger
    {
        #region Methods
        /// <summary>
        /// Logs the specified item
        /// </summary>
        /// <param name="item">The item to log.</param>
        public abstract void Log(LogItem item);
        #endregion
    }
}
