/*
 * Declares a single operation that records a LogItem for business logging.
 */
namespace FoundationLib.Elrinor.Logging
{
	public interface IBusinessLogger
	{
		void Log(LogItem item);
	}
}
