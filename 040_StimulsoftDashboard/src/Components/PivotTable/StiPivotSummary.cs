using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// A summary (measure) of a pivot table element: aggregated in each cell of the pivot.
    /// </summary>
    public class StiPivotSummary : StiMeasureMeter, IStiPivotSummary
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Summary");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.PivotSummary;
        #endregion

        #region Constructors
        public StiPivotSummary()
        {
        }

        public StiPivotSummary(string expression, string label)
            : base(expression, label)
        {
        }

        public StiPivotSummary(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
