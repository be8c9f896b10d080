/*
 * Keeps, for each cards element, the set of selected columns in a static table shared across the
 * whole process. Entries are keyed by the element's Key, and each maps to an inner Hashtable whose
 * keys are the selected columns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Dashboard.Components.Cards;

namespace Stimulsoft.Dashboard.Helpers
{
    internal static class StiCardsElementSelection
    {
        #region Fields
        /// <summary>
        /// Maps an element key to a Hashtable whose keys and values are the same selected column.
        /// </summary>
        private static Hashtable hash = new Hashtable();
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the element has no entry. It returns an empty list when an entry
        /// exists but holds no columns. The list follows Hashtable key order, which is not the
        /// order of selection.
        /// </summary>
        public static List<StiCardsColumn> GetSelected(StiCardsElement element)
        {
            if (!(hash[element.Key] is Hashtable columnsHash)) return null;

            return columnsHash.Keys.Cast<StiCardsColumn>().ToList();
        }

        public static List<object> GetSelectedObjects(StiCardsElement element)
        {
            var columns = GetSelected(element);
            if (columns == null) return null;

            return columns.Cast<object>().ToList();
        }

        public static bool IsSelected(StiCardsElement element, StiCardsColumn column)
        {
            // Creates an empty entry as a side effect, so afterwards GetSelected returns an empty
            // list instead of null.
            var columnsHash = hash[element.Key] as Hashtable;
            if (columnsHash == null)
            {
                columnsHash = new Hashtable();
                hash[element.Key] = columnsHash;
            }

            return columnsHash[column] != null;
        }

        public static void Select(StiCardsElement element, StiCardsColumn column)
        {
            var columnsHash = hash[element.Key] as Hashtable;
            if (columnsHash == null)
            {
                columnsHash = new Hashtable();
                hash[element.Key] = columnsHash;
            }

            // Stores the column as its own key and value, so selecting it twice keeps a single
            // entry.
            columnsHash[column] = column;
        }

        /// <summary>
        /// Drops the whole entry for the element, so GetSelected returns null again afterwards.
        /// </summary>
        public static void ResetSelection(StiCardsElement element)
        {
            if (hash.ContainsKey(element.Key))
            {
                hash.Remove(element.Key);
            }
        }
        #endregion
    }
}
