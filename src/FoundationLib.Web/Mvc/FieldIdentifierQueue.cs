/* We make the simple wrapper class to avoid being tied to the HttpContext object too much */

using System;
using System.Collections.Generic;
using System.Web;
using System.Diagnostics.Contracts;



namespace FoundationLib.Web.Mvc
{
    public class FieldIdentifierQueue
    {
        // Email.Attachments.index
        private string key;
        private HttpContextBase httpContext;
        private string propertyName;
        private Queue<string> queue;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Instances built with the same key during one request share one queue kept in
        /// HttpContext.Items, so a value dequeued through one is gone for the rest.
        /// </summary>
        public FieldIdentifierQueue(HttpContextBase httpContext, string propertyName, string key)
        {
            this.httpContext = httpContext;
            this.propertyName = propertyName;
            this.key = key;

            this.queue = (Queue<string>)this.httpContext.Items[key];
            if (queue == null)
            {
                queue = new Queue<string>();
                this.httpContext.Items[key] = queue;
                // Only the first instance for a key seeds the queue: a posted "Items.index" of
                // "a,b" enqueues "a" then "b"; a missing or empty value leaves it empty.
                string index = this.httpContext.Request[this.propertyName + ".index"];
                if (!string.IsNullOrEmpty(index))
                {
                    foreach (string value in index.Split(','))
                    {
                        queue.Enqueue(value);
                    }
                }
            }
        }

        public int Count
        {
            get
            {
                return queue.Count;
            }

        }

        /// <summary>
        /// Queue&lt;T&gt;.Dequeue throws when the queue is empty, so callers check Count first.
        /// </summary>
        public string Dequeue()
        {
            return queue.Dequeue();
        }
    }
}
