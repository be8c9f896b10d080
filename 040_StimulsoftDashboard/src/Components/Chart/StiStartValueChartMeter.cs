/*
 * Value meter for a chart's start value that inherits StiValueChartMeter's line styling, hashing
 * and JSON round trip. It overrides only the localized name, the identifier and the series type,
 * which starts as StartValueRange rather than the base ClusteredColumn.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard;
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiStartValueChartMeter : StiValueChartMeter
	{
		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "StartValue");

		[Browsable(false)]
		public override StiMeterIdent Ident { get; } = StiMeterIdent.StartValueChartMeter;

		/// <summary>
		/// Field initializers run before the base constructor body. A new meter therefore begins as
		/// StartValueRange, but a seriesType passed to the three- or four-argument constructors
		/// overwrites it, because the base constructor assigns this overridden property.
		/// </summary>
		[StiSerializable(StiSerializeTypes.SerializeToDesigner)]
		[DefaultValue(StiChartSeriesType.StartValueRange)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		public override StiChartSeriesType SeriesType { get; set; } = StiChartSeriesType.StartValueRange;
		#endregion

		public StiStartValueChartMeter()
		{
		}

		public StiStartValueChartMeter(string expression, string label, StiChartSeriesType seriesType) : base(expression, label, seriesType)
		{
		}

		public StiStartValueChartMeter(string key, string expression, string label, StiChartSeriesType seriesType) : base(key, expression, label, seriesType)
		{
		}
	}
}
