using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components.TextFormats;
using System.Drawing;
using Stimulsoft.Base.Serializing;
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

        [StiSerializable]
        [Browsable(false)]
        public bool HideZeros { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public string StrSparklineType { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public bool ShowHighLowPoints { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public bool ShowFirstLastPoints { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public Color PositiveColor { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public Color NegativeColor { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public bool AllowCustomColors { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();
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
