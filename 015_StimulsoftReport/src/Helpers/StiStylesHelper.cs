using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The names of styles that components keep: the style designer renames them with the styles.
    /// </summary>
    public static class StiStylesHelper
    {
        #region Methods
        /// <summary>
        /// Gives the component (its style, the custom style of a chart, gauge or map, the styles of its
        /// conditions) the new name of a style wherever it names the old one.
        /// </summary>
        public static void ChangeComponentStyleName(StiComponent comp, string oldName, string newName)
        {
            if (comp == null || string.IsNullOrEmpty(oldName)) return;

            if (comp.ComponentStyle == oldName)
                comp.ComponentStyle = newName;

            if (comp is StiChart chart && chart.CustomStyleName == oldName)
                chart.CustomStyleName = newName;

            if (comp is StiGauge gauge && gauge.CustomStyleName == oldName)
                gauge.CustomStyleName = newName;

            if (comp is StiMap map && map.CustomStyleName == oldName)
                map.CustomStyleName = newName;

            var conditions = (comp as IStiConditions)?.Conditions;
            if (conditions == null) return;

            foreach (var item in conditions)
            {
                if (item is StiCondition condition && condition.Style == oldName)
                    condition.Style = newName;
            }
        }
        #endregion
    }
}
