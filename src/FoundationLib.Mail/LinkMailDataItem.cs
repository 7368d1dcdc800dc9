/*
 * An atomic mail data item that also carries a URL; MailTemplate renders such items as an anchor
 * whose href is the Url and whose text is the Value.
 */
namespace FoundationLib.Mail
{
    public class LinkMailDataItem : AtomicMailDataItem
    {
        private string url;

        public LinkMailDataItem(string key)
            : base(key)
        { }

        public LinkMailDataItem(string key, string value)
            : base(key, value)
        { }

        public LinkMailDataItem(string key, string value, string url)
            : this(key, value)
        {
            this.url = url;
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
