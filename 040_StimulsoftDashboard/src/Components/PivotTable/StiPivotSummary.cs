using Stimulsoft.Report.CrossTab.Core;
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
    public class StiPivotSummary : StiMeasureMeter, IStiPivotSummary, IStiPivotItem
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

        [StiSerializable]
        [Browsable(false)]
        public Stimulsoft.Base.Drawing.StiHorAlignment HorAlignment { get; set; } = Stimulsoft.Base.Drawing.StiHorAlignment.Right;

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiTableColumnSize Size { get; set; } = new StiTableColumnSize();

        [StiSerializable]
        [Browsable(false)]
        public StiTableColumnVisibility Visibility { get; set; } = StiTableColumnVisibility.True;

        [StiSerializable]
        [Browsable(false)]
        public string VisibilityExpression { get; set; }

        /// <summary>
        /// Whether the summary aggregates the values of its rows or computes its expression over measures already aggregated.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public StiSummaryCalculationMode SummaryCalculationMode { get; set; } = StiSummaryCalculationMode.Values;

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public IStiDashboardInteraction DashboardInteraction { get; set; } = new Stimulsoft.Dashboard.Interactions.StiPivotTableItemDashboardInteraction();

        [StiSerializable]
        [Browsable(false)]
        public bool ShowHyperlink { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public string HyperlinkPattern { get; set; }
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
