/*
 * Measure meter that takes its display name from the localized ValueLow string and reports the
 * LowValueChartMeter identifier. All expression, key and label handling stays in StiMeasureMeter,
 * and the constructors only forward to it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiLowValueChartMeter : StiMeasureMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "ValueLow");

		[Browsable(false)]
		public override StiMeterIdent Ident { get; } = StiMeterIdent.LowValueChartMeter;
		#endregion

		public StiLowValueChartMeter()
		{
		}

		public StiLowValueChartMeter(string expression, string label) : base(expression, label)
		{
		}

		public StiLowValueChartMeter(string key, string expression, string label) : base(key, expression, label)
		{
		}
	}
}
