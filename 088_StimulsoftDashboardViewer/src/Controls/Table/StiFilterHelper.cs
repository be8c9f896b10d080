using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table
{
    /// <summary>
    /// The conditions that the filter zones of a table element's column list (by their localized "StiFilterCondition…"
    /// names) as the data filter conditions of the element's user filters.
    /// </summary>
    internal static class StiFilterHelper
    {
        private static readonly Dictionary<string, StiDataFilterCondition> conditions = new Dictionary<string, StiDataFilterCondition>
        {
            { "EqualTo", StiDataFilterCondition.EqualTo },
            { "NotEqualTo", StiDataFilterCondition.NotEqualTo },
            { "Containing", StiDataFilterCondition.Contains },
            { "NotContaining", StiDataFilterCondition.NotContains },
            { "BeginningWith", StiDataFilterCondition.BeginsWith },
            { "EndingWith", StiDataFilterCondition.EndsWith },
            { "Between", StiDataFilterCondition.Between },
            { "NotBetween", StiDataFilterCondition.NotBetween },
            { "GreaterThan", StiDataFilterCondition.GreaterThan },
            { "GreaterThanOrEqualTo", StiDataFilterCondition.GreaterThanOrEqualTo },
            { "LessThan", StiDataFilterCondition.LessThan },
            { "LessThanOrEqualTo", StiDataFilterCondition.LessThanOrEqualTo },
            { "IsNull", StiDataFilterCondition.IsNull },
            { "IsNotNull", StiDataFilterCondition.IsNotNull },
            { "IsBlank", StiDataFilterCondition.IsBlank },
            { "IsNotBlank", StiDataFilterCondition.IsNotBlank }
        };

        /// <summary>
        /// The condition of the name a zone shows; EqualTo for a name that stands for none.
        /// </summary>
        public static StiDataFilterCondition ConvertStringToCondition(string condition)
        {
            var pair = conditions.FirstOrDefault(c => Loc.Get("PropertyEnum", "StiFilterCondition" + c.Key) == condition);
            return pair.Key != null ? pair.Value : StiDataFilterCondition.EqualTo;
        }
    }
}
