/*
 * Base for domain events, adding a read-write Handled flag that Raise itself never reads.
 */
namespace FoundationLib.Common.Domain
{
    public abstract class DomainEvent : IDomainEvent
    {
        private bool handled;

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }
}
