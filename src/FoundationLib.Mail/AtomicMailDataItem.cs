/*
 * Holds one string under a key; the value may be given at construction or set later, and stays
 * null until then.
 */
namespace FoundationLib.Mail
{
    /// <summary>
    /// A single value bound to a template variable.
    /// </summary>
    public class AtomicMailDataItem : MailDataItem
    {
        private string value;

        public AtomicMailDataItem(string key)
            : base(key)
        { }

        public AtomicMailDataItem(string key, string value)
            : this(key)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
