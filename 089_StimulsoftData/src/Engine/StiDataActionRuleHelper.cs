using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataActionRuleHelper
    {
        #region Methods
        /// <summary>
        /// A new list of the actions whose column is among the keys (all of them without keys).
        /// </summary>
        public static List<StiDataActionRule> Validate(List<StiDataActionRule> actions, List<string> columnKeys)
        {
            return actions?.Where(r => columnKeys == null || columnKeys.Contains(r.Key)).ToList() ?? new List<StiDataActionRule>();
        }
        #endregion
    }
}
