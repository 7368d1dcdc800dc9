/*
 * Abstract base for mail data items, holding a key fixed at construction.
 */
namespace FoundationLib.Mail
{
    public abstract class MailDataItem
    {
        private string key;

        protected MailDataItem(string key)
        {
            this.key = key;
        }

        public virtual string Key
        {
            get { return key; }
        }
    }
}
