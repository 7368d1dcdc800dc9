namespace FoundationLib.Elrinor.Converters
{
    /// <summary>
    /// Converts a value in one direction or the other, optionally steered by options.
    /// </summary>
    public interface IConverter
    {
        /// <summary>
        /// Whether Options may be read and set.
        /// </summary>
        bool SupportsOptions { get; }

        object Options { get; set; }

        object Convert(object input, ConversionDirection direction);

        /// <summary>
        /// Like Convert, but gives false instead of throwing.
        /// </summary>
        bool TryConvert(object input, ConversionDirection direction, out object output);
    }
}
