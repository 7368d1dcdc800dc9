/*
 * Domain event contract exposing a settable Handled flag.
 */
using System.Diagnostics.Contracts;

namespace FoundationLib.Common.Domain
{
    public interface IDomainEvent
	{
		bool Handled { get; set; }
	}
}
