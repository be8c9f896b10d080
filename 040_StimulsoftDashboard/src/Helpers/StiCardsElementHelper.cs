/*
 * Finds the minimum and maximum numeric values in one column of card rows, for the column kinds
 * that use a value range.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.Cards;

namespace Stimulsoft.Dashboard.Helpers
{
    internal static class StiCardsElementHelper
    {
        #region Methods
        /// <summary>
        /// Returns 0 for columns other than data bars, color scale or bubble columns, and for an
        /// empty row list. Otherwise it takes the smallest cell at columnIndex after
        /// StiValueHelper.TryToDecimal converts it.
        /// </summary>
        internal static decimal MinDataColumnValue(StiCardsColumn column, List<object[]> rows, int columnIndex)
        {
            if (!(column is StiDataBarsCardsColumn || column is StiColorScaleCardsColumn || column is StiBubbleCardsColumn)) return 0;

            if (!rows.Any()) return 0;
            return rows.Min(r => StiValueHelper.TryToDecimal(r[columnIndex]));
        }

        /// <summary>
        /// Same rules as MinDataColumnValue, but returns the largest converted value.
        /// </summary>
        internal static decimal MaxDataColumnValue(StiCardsColumn column, List<object[]> rows, int columnIndex)
        {
            if (!(column is StiDataBarsCardsColumn || column is StiColorScaleCardsColumn || column is StiBubbleCardsColumn)) return 0;
            
            if (!rows.Any()) return 0;
            return rows.Max(r => StiValueHelper.TryToDecimal(r[columnIndex]));
        }
        #endregion
    }
}
