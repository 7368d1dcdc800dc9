/*
 * Holds a one-based page index and a page size, both mutable, and derives how many items to skip
 * before that page.
 */
using System;
using System.Linq.Expressions;

using System.Diagnostics.Contracts;

namespace FoundationLib.Common
{
    public class PagingOptions
    {
        private Int32 index;
        private Int32 size;

        public PagingOptions(Int32 index, Int32 size)
        {
            this.index = index;
            this.size = size;
        }

        public Int32 Index
        {
            get { return this.index; }
            set { this.index = value; }
        }

        public Int32 Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        [ContractInvariantMethodAttribute()]
        private void ObjectInvariant()
        {            
        }

        public int Offset
        {
            get
            {
                // Index 3 with size 10 gives (3 - 1) * 10 = 20 skipped items, and index 1 gives 0.
                return (this.index - 1) * this.size;
            }
        }
    }
}
