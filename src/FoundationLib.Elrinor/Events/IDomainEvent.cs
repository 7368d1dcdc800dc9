namespace FoundationLib.Elrinor.Events
{
	/// <summary>
	/// Defines domain event infrastructure
	/// </summary>
	public interface IDomainEvent
	{
		/// <summary>
		/// Set by a handler once the event has been dealt with.
		/// </summary>
		bool Handled { get; set; }
	}
}
