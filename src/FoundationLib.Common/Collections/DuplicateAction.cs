namespace FoundationLib.Common.Collections
{
    /// <summary>
    /// An action to take when attempting to add a duplicate key to a collection
    /// </summary>
    public enum DuplicateAction
    {
        /// <summary>
        /// Throws an exception
        /// </summary>
        ThrowException,

        /// <summary>
        /// Ignores subsequent keys
        /// </summary>
        Ignore,

        /// <summary>
        /// Adds the duplicate key
        /// </summary>
        Allow
    }
}
