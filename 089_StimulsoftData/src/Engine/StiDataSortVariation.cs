using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The sort by variation: a user sort whose key is this ident orders the entries of an element
    /// by the ratio of their values to their targets instead of by a column.
    /// </summary>
    public static class StiDataSortVariation
    {
        #region Consts
        public const string Ident = "Variation";
        #endregion

        #region Methods
        /// <summary>
        /// True when the sorts hold the variation rule.
        /// </summary>
        public static bool IsVariationSort(List<StiDataSortRule> sorts)
        {
            return sorts != null && sorts.Any(r => r.Key == Ident);
        }

        /// <summary>
        /// A new sort list of the variation rule alone, in the given direction.
        /// </summary>
        public static List<StiDataSortRule> CreateVariationSort(StiDataSortDirection direction)
        {
            return new StiDataSortRule(Ident, direction).ToList();
        }
        #endregion
    }
}
