namespace FoundationLib.Logging
{
    /// <summary>
    /// Interface for all business loggers.
    /// </summary>
    public interface IBusinessLogger
    {
        #region Methods
        /// <summary>
        /// Logs the specified item
        /// </summary>
        /// <param name="item">The item to log.</param>
        void Log(LogItem item);
        #endregion
    }
}
