/*
 * Collects connection-string keyword/value pairs in a hash table and joins them into one
 * semicolon-separated text on demand. Each call to ToString builds that text afresh from whatever
 * pairs are held at that moment.
 */
using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Database.Connection
{
    internal class StiConnectionStringBuilder
    {
        private System.Collections.Hashtable items;

        public void Add(string keyword, object value)
        {
            // The indexer replaces any earlier value for the same keyword instead of adding a
            // second entry, so a keyword appears at most once.
            this.items[keyword] = value;
        }

        public void Remove(string keyword)
        {
            this.items.Remove(keyword);
        }

        /// <summary>
        /// The copy holds its own list, so adding to or removing from it leaves this one as it is.
        /// </summary>
        public StiConnectionStringBuilder Clone()
        {
            StiConnectionStringBuilder builder = new StiConnectionStringBuilder();
            builder.items = (System.Collections.Hashtable)this.items.Clone();
            return builder;
        }

        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Pairs come out in the hash table's enumeration order, which is not the order in
            // which they were added.
            foreach (string str in this.items.Keys)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(";");
                }
                stringBuilder.Append(str);
                stringBuilder.Append("=");
                stringBuilder.Append(this.items[str]);
            }
            return stringBuilder.ToString();
        }

        public StiConnectionStringBuilder()
        {
            this.items = new System.Collections.Hashtable();
        }
    }
}
