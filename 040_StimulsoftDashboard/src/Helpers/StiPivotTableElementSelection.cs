/*
 * Keeps a set of selected meters for each pivot table element key, in a process-wide static
 * Hashtable whose values are inner Hashtables that map each meter to itself. Select and IsSelected
 * fill and test the set, GetSelected reads it back, and ResetSelection drops it.
 */
using Stimulsoft.Dashboard.Components.PivotTable;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Helpers
{
    internal static class StiPivotTableElementSelection
    {
		private static Hashtable hash = new Hashtable();

        #region Methods
        public static List<Components.StiMeter> GetSelected(StiPivotTableElement element)
		{
			var hashTable = hash[element.Key] as Hashtable;
            // Null means no set exists yet; after IsSelected or Select has run for this key, an
            // empty list comes back instead.
            if (hashTable == null) return null;
			return hashTable.Keys.Cast<Components.StiMeter>().ToList();
		}

        public static List<object> GetSelectedObjects(StiPivotTableElement element)
        {
			var meters = GetSelected(element);
            if (meters == null) return null;

            return meters.Cast<object>().ToList();
        }

        public static bool IsSelected(StiPivotTableElement element, Components.StiMeter column)
		{
			Hashtable hashTable = hash[element.Key] as Hashtable;
			if (hashTable == null)
			{
				hashTable = new Hashtable();
				hash[element.Key] = hashTable;
			}
			// The Hashtable indexer returns null for a missing meter, so this gives false.
			return hashTable[column] != null;
		}

		public static void Select(StiPivotTableElement element, Components.StiMeter column)
		{
			Hashtable hashTable = hash[element.Key] as Hashtable;
			if (hashTable == null)
			{
				hashTable = new Hashtable();
				hash[element.Key] = hashTable;
			}
			// Storing the meter under itself means selecting the same meter twice changes nothing.
			hashTable[column] = column;
		}

		public static void ResetSelection(StiPivotTableElement element)
		{
			if (hash.ContainsKey(element.Key)) hash.Remove(element.Key);
		}
        #endregion
    }
}
