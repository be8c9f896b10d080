using System;
using System.Globalization;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Makes the filter rules that a control element (list box, combo box, tree view) sets on the other elements of its
    /// dashboard when the user picks an item.
    /// </summary>
    public static class StiDataFilterCreator
    {
        #region Methods
        /// <summary>
        /// A rule that the column (path) equals the value, marked with the key of the element that sets it; an empty value
        /// (null, DBNull) makes a rule for a blank cell. Numbers are written in the invariant culture, as the rules
        /// read them.
        /// </summary>
        public static StiDataFilterRule CreateEqualBasedOnValue(object value, string path, object element)
        {
            var isBlank = value == null || value == DBNull.Value;

            return new StiDataFilterRule
            {
                Path = path,
                Condition = isBlank ? StiDataFilterCondition.IsBlank : StiDataFilterCondition.EqualTo,
                Value = isBlank ? null : value is IFormattable formattable && !(value is DateTime) ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString(),
                ElementKey = (element as IStiElementKey)?.Key
            };
        }
        #endregion
    }
}
