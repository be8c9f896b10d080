using System;
using System.Collections.Generic;
using System.Globalization;
using Stimulsoft.Data.Comparers;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Orders the values of a column as the filter lists show them: empty values first, then the values
    /// by the engine's order (StiArrayComparer). With ConvertStrings, two texts that both read as numbers
    /// in the invariant culture compare as numbers.
    /// </summary>
    public class StiDataFilterComparer : IComparer<object>
    {
        #region Methods
        public int Compare(object x, object y)
        {
            if (ConvertStrings && x is string xText && y is string yText
                && double.TryParse(xText, NumberStyles.Float, CultureInfo.InvariantCulture, out var xNumber)
                && double.TryParse(yText, NumberStyles.Float, CultureInfo.InvariantCulture, out var yNumber))
                return xNumber.CompareTo(yNumber);

            return StiArrayComparer.CompareValues(x, y);
        }
        #endregion

        #region Properties
        public bool ConvertStrings { get; set; }
        #endregion
    }
}
