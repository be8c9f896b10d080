using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Reads and sets the sort of a column (by its key) in a list of sort rules.
    /// </summary>
    public static class StiDataSortRuleHelper
    {
        #region Methods
        /// <summary>
        /// The direction of the column's rule; None when the column has no rule.
        /// </summary>
        public static StiDataSortDirection GetSortDirection(List<StiDataSortRule> sorts, string key)
        {
            var rule = sorts?.FirstOrDefault(r => r.Key == key);
            return rule != null ? rule.Direction : StiDataSortDirection.None;
        }

        /// <summary>
        /// A new list of the rules of the given columns where the column's rule has the direction: None removes
        /// it, a column without a rule gets one after the others.
        /// </summary>
        public static List<StiDataSortRule> SetSortDirection(List<StiDataSortRule> sorts, List<string> columnKeys, string key, StiDataSortDirection direction)
        {
            var rules = Validate(sorts, columnKeys);
            var rule = rules.FirstOrDefault(r => r.Key == key);

            if (direction == StiDataSortDirection.None)
            {
                if (rule != null)
                    rules.Remove(rule);
            }
            else if (rule != null)
                rule.Direction = direction;
            else
                rules.Add(new StiDataSortRule(key, direction));

            return rules;
        }

        /// <summary>
        /// A new list of the rules whose column is among the keys (all of them without keys).
        /// </summary>
        public static List<StiDataSortRule> Validate(List<StiDataSortRule> sorts, List<string> columnKeys)
        {
            return sorts?.Where(r => columnKeys == null || columnKeys.Contains(r.Key)).ToList() ?? new List<StiDataSortRule>();
        }
        #endregion
    }
}
