using System.Collections;

namespace Stimulsoft.Report.Gauge.Collections
{
    /// <summary>
    /// Moves an item of a list of the gauge one place earlier or later (the gauge editor's up and down buttons).
    /// </summary>
    internal static class StiGaugeCollectionHelper
    {
        /// <summary>
        /// Swaps the item with its neighbour step places away; false when the item is not in the list or no neighbour stands there.
        /// </summary>
        internal static bool Move(IList list, object item, int step)
        {
            var index = list.IndexOf(item);
            var newIndex = index + step;
            if (index < 0 || newIndex < 0 || newIndex >= list.Count) return false;

            list[index] = list[newIndex];
            list[newIndex] = item;
            return true;
        }
    }
}
