using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataFilterRuleExt
    {
        #region Methods
        /// <summary>
        /// The rule as the list of filters that an element takes (its user filters: one rule).
        /// </summary>
        public static List<StiDataFilterRule> ToList(this StiDataFilterRule rule)
        {
            return new List<StiDataFilterRule> { rule };
        }
        #endregion
    }
}
