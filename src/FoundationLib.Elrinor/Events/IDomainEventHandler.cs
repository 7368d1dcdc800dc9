namespace FoundationLib.Elrinor.Events
{

	/// <summary>
	/// Defines domain event infrastructure
	/// </summary>
	public interface IDomainEventHandler<T> where T : IDomainEvent
	{
		/// <summary>
		/// Handles one event of type T; args carries the event itself.
		/// </summary>
		void Handle(T args);
	}
}
