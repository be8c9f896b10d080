/*
 * Remembers, for each property category, whether its group is expanded. The states live in one
 * static dictionary that every caller shares for the life of the process.
 */
using System.Collections.Generic;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiExpandedPropertyHelper
    internal static class StiExpandedPropertyHelper
    {
        #region Fields
        private static Dictionary<StiPropertyCategories, bool> expandedlist = new Dictionary<StiPropertyCategories, bool>();
        #endregion

        #region Methods
        /// <summary>
        /// The first call for a category stores isFirst and returns it; later calls return the
        /// stored value and ignore isFirst.
        /// </summary>
        public static bool GetValue(StiPropertyCategories category, bool isFirst)
        {
            if (!expandedlist.ContainsKey(category))
            {
                bool b = isFirst;
                expandedlist.Add(category, b);
                return b;
            }
            return expandedlist[category];
        }

        /// <summary>
        /// Inserts or overwrites, so a SetValue made before any GetValue takes priority over
        /// isFirst.
        /// </summary>
        public static void SetValue(StiPropertyCategories category, bool value)
        {
            if (!expandedlist.ContainsKey(category)) expandedlist.Add(category, value);
            else expandedlist[category] = value;
        }
        #endregion
    }
    #endregion
}
