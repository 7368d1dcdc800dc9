/*
 * Holds rows of atomic items under one key and hands them back in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace FoundationLib.Mail
{
    /// <summary>
    /// Rows of atomic items bound to one template variable, enumerated row by row.
    /// </summary>
    public class CompositeMailDataItem : MailDataItem, IEnumerable<List<AtomicMailDataItem>>
    {
        private List<List<AtomicMailDataItem>> rows;

        public CompositeMailDataItem(string key)
            : base(key)
        {
            rows = new List<List<AtomicMailDataItem>>();
        }

        public void AddRow(params AtomicMailDataItem[] row)
        {
            // Copies the arguments into a new list, so a later change to the passed array leaves
            // the row as it was. A call with no arguments adds an empty row.
            rows.Add(new List<AtomicMailDataItem>(row));
        }

        public IEnumerator<List<AtomicMailDataItem>> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }
}
