/*
 * Dimension meter for a chart's X values. Its LocalizedName puts the letter X in front of the
 * localized Value string, so a Value string of "Value" gives "XValue". The constructors forward
 * key, expression and label to StiDimensionMeter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiXChartMeter : StiDimensionMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => "X" + Loc.Get("PropertyMain", "Value");
		
		[Browsable(false)]
		public override StiMeterIdent Ident { get; } = StiMeterIdent.XChartMeter;
		#endregion

		public StiXChartMeter()
		{
		}

		public StiXChartMeter(string expression, string label) : base(expression, label)
		{
		}

		public StiXChartMeter(string key, string expression, string label) : base(key, expression, label)
		{
		}
	}
}
