/*
 * Dimension meter named from the localized SortBy string and identified as SortByChartMeter. Like
 * the series meter, it implements IStiSeriesMeter, so code that looks for that interface finds
 * both. Its constructors only forward key, expression and label to StiDimensionMeter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiSortByChartMeter : StiDimensionMeter, IStiSeriesMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "SortBy");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SortByChartMeter;
		#endregion

		public StiSortByChartMeter()
		{
		}

		public StiSortByChartMeter(string expression, string label) : base(expression, label)
		{
		}

		public StiSortByChartMeter(string key, string expression, string label) : base(key, expression, label)
		{
		}
	}
}
