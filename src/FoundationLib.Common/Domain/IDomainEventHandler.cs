/*
 * Processes domain events of type T, one per Handle call.
 */
using System.Diagnostics.Contracts;

namespace FoundationLib.Common.Domain
{
    public interface IDomainEventHandler<T> where T : IDomainEvent
	{
		void Handle(T args);
	}
}
