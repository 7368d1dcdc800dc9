namespace FoundationLib.Mail
{
    /// <summary>
    /// How a composite item's rows are written in place of a variable.
    /// </summary>
    public enum DisplayStyle
    {
        /// <summary>
        /// Entries joined with ", ", rows run together
        /// </summary>
        Default,

        /// <summary>
        /// Each row a table row, each entry a cell
        /// </summary>
        TableRow,

        /// <summary>
        /// Each row a list item
        /// </summary>
        ListItem
    }
}
