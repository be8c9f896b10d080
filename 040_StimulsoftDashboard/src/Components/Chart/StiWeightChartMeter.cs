/*
 * Measure meter named from the localized Weight string and identified as WeightChartMeter. All
 * expression, key and label handling stays in StiMeasureMeter, and the constructors only forward
 * to it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiWeightChartMeter : StiMeasureMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "Weight");

		[Browsable(false)]
		public override StiMeterIdent Ident { get; } = StiMeterIdent.WeightChartMeter;
		#endregion

		public StiWeightChartMeter()
		{
		}

		public StiWeightChartMeter(string expression, string label) : base(expression, label)
		{
		}

		public StiWeightChartMeter(string key, string expression, string label) : base(key, expression, label)
		{
		}
	}
}
