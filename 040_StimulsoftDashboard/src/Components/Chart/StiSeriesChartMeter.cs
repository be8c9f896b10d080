/*
 * Dimension meter tagged with IStiSeriesMeter that names itself from the localized Series string
 * and reports the SeriesChartMeter identifier. Key, expression and label go unchanged to
 * StiDimensionMeter through the constructors, so the class adds no state of its own.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiSeriesChartMeter : StiDimensionMeter, IStiSeriesMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "Series");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SeriesChartMeter;
		#endregion

		public StiSeriesChartMeter()
		{
		}

		public StiSeriesChartMeter(string expression, string label) : base(expression, label)
		{
		}

		public StiSeriesChartMeter(string key, string expression, string label) : base(key, expression, label)
		{
		}
	}
}
