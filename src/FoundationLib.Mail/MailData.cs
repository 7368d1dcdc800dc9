using System.Collections.Generic;
using System.Linq;

namespace FoundationLib.Mail
{
    /// <summary>
    /// The items a template binds, found by their keys.
    /// </summary>
    public class MailData
    {
        private List<MailDataItem> items = new List<MailDataItem>();

        public void Add(MailDataItem item)
        {
            items.Add(item);
        }

        /// <summary>
        /// The first item with the given key, or null when there is none.
        /// </summary>
        public MailDataItem this[string key]
        {
            get { return items.FirstOrDefault(x => x.Key == key); }
        }
    }
}
