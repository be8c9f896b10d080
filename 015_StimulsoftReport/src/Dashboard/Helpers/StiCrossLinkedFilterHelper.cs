using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Filters that are linked in a ring: following the parent keys from a filter leads back to it.
    /// </summary>
    public static class StiCrossLinkedFilterHelper
    {
        public static bool IsCrossLinkedFilter(IStiFilterElement element)
        {
            var page = (element as StiComponent)?.Page;
            if (page == null || string.IsNullOrEmpty(element.GetParentKey()))
                return false;

            var filters = page.GetComponents().Cast<object>().OfType<IStiFilterElement>().ToList();
            var visited = new HashSet<IStiFilterElement>();
            var current = element;

            while (current != null && visited.Add(current))
            {
                var parentKey = current.GetParentKey();
                if (string.IsNullOrEmpty(parentKey))
                    return false;

                current = filters.FirstOrDefault(f => (f as IStiElementKey)?.Key == parentKey);
                if (current == element)
                    return true;
            }
            return false;
        }
    }
}
