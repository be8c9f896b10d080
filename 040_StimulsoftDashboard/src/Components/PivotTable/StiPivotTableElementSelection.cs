/*
 * Tracks which meters are selected in each pivot table element, in static state shared by all
 * callers. A Hashtable keyed by the element's Key holds, for each element, an inner Hashtable that
 * maps every selected meter to itself and so acts as a set. Select adds a meter and IsSelected
 * queries it, both creating the element's entry if needed. GetSelected and GetSelectedObjects list
 * the set's keys in no defined order. ResetSelection removes the element's entry entirely.
 * Elements with equal Key values share one selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    internal static class StiPivotTableElementSelection
    {
        #region Fields
        /// <summary>
        /// Outer keys are element keys; values are inner Hashtables whose keys are the selected
        /// meters. Hashtable rejects a null key, so an element with a null Key throws here.
        /// </summary>
        private static Hashtable hash = new Hashtable();
        #endregion Fields

        #region Method
        /// <summary>
        /// Returns null when the element has no entry. It returns an empty list when an entry
        /// exists with no meters, for example after IsSelected was called first.
        /// </summary>
        public static List<StiMeter> GetSelected(StiPivotTableElement element)
        {
            var columns = hash[element.Key] as Hashtable;
            if (columns == null)
                return null;
            return columns.Keys.Cast<StiMeter>().ToList();
        }
        public static List<object> GetSelectedObjects(StiPivotTableElement element)
        {
            var columns = GetSelected(element);
            if (columns == null)
                return null;

            return columns.Cast<object>().ToList();
        }
        /// <summary>
        /// Creates an empty entry as a side effect, so afterwards GetSelected returns an empty list
        /// instead of null.
        /// </summary>
        public static bool IsSelected(StiPivotTableElement element, StiMeter column)
        {
            var columns = hash[element.Key] as Hashtable;
            if (columns == null)
            {
                columns = new Hashtable();
                hash[element.Key] = columns;
            }
            return columns[column] != null;
        }
        public static void Select(StiPivotTableElement element, StiMeter column)
        {
            var columns = hash[element.Key] as Hashtable;
            if (columns == null)
            {
                columns = new Hashtable();
                hash[element.Key] = columns;
            }
            // Storing the meter as its own value keeps columns[column] non-null for IsSelected.
            // Selecting the same meter twice leaves one entry.
            columns[column] = column;
        }

        /// <summary>
        /// After removal, GetSelected returns null until the next Select or IsSelected call.
        /// </summary>
        public static void ResetSelection(StiPivotTableElement element)
        {
            if (hash.ContainsKey(element.Key))
                hash.Remove(element.Key);
        }
        #endregion Method
    }
}
