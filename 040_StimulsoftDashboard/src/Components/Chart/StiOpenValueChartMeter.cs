/*
 * Value meter for a chart's open value that reuses all of StiValueChartMeter's line, axis, hashing
 * and JSON handling. It changes only the localized name, the identifier and the starting series
 * type, which is OpenHighLowClose here instead of the base ClusteredColumn.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard;
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiOpenValueChartMeter : StiValueChartMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "ValueOpen");

		[Browsable(false)]
		public override StiMeterIdent Ident { get; } = StiMeterIdent.OpenValueChartMeter;

		/// <summary>
		/// The initializer runs before the base constructor body. As a result, a seriesType passed
		/// to the three- or four-argument constructors replaces OpenHighLowClose, because the base
		/// constructor assigns this overridden property.
		/// </summary>
		[StiSerializable(StiSerializeTypes.SerializeToDesigner)]
		[DefaultValue(StiChartSeriesType.ClusteredColumn)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		public override StiChartSeriesType SeriesType { get; set; } = StiChartSeriesType.OpenHighLowClose;


		#endregion

		public StiOpenValueChartMeter()
		{
		}

		public StiOpenValueChartMeter(string expression, string label, StiChartSeriesType seriesType) : base(expression, label, seriesType)
		{
		}

		public StiOpenValueChartMeter(string key, string expression, string label, StiChartSeriesType seriesType) : base(key, expression, label, seriesType)
		{
		}
	}
}
