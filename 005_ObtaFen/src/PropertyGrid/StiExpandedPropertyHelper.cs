/*
 * Remembers, per category name, whether its expander is open. The dictionary is static, so the
 * state is shared by all grids and lasts as long as the process.
 */
using System.Collections.Generic;

namespace ObtaFen.PropertyGrid
{
    internal static class StiExpandedPropertyHelper
    {
        private static Dictionary<string, bool> expanded = new Dictionary<string, bool>();

        public static bool GetValue(string category, bool isFirst)
        {
            // The first request for a category stores and returns isFirst. Later calls return the
            // saved state even when they pass a different isFirst.
            if (!expanded.ContainsKey(category))
            {
                var isFirstValue = isFirst;
                expanded.Add(category, isFirstValue);
                return isFirstValue;
            }
            else
            {
                return expanded[category];
            }
        }

        public static void SetValue(string category, bool value)
        {
            if (!expanded.ContainsKey(category))
                expanded.Add(category, value);
            else
                expanded[category] = value;
        }
    }
}
