namespace FoundationLib.Elrinor.Converters
{
    /// <summary>
    /// Out converts a value for storing; In converts it back for showing.
    /// </summary>
    public enum ConversionDirection
    {
        In,
        Out
    }
}
