/*
 * Describes a measure drawn as a chart series: its series type, Y axis, line style and width, and
 * how zero and null cells are shown. SaveToJsonObject and LoadFromJsonObject each run the base
 * first and then handle these six settings under shared key names. GetUniqueCode folds the same
 * six settings into the base code. Subclasses such as the open and start value meters override
 * SeriesType, LocalizedName and Ident to change the starting type and the identity.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Dashboard.Components.Chart.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	[TypeConverter(typeof(StiValueChartMeterConverter))]
	public class StiValueChartMeter : StiMeasureMeter, IStiValueMeter
	{
		#region Json
		/// <summary>
		/// Extends the object built by the base rather than creating a new one, so these keys sit
		/// beside those of StiMeasureMeter. Each key must match a case in LoadFromJsonObject.
		/// </summary>
		public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = base.SaveToJsonObject(mode);

			jObject.AddPropertyEnum("SeriesType", this.SeriesType, StiChartSeriesType.ClusteredColumn);
			jObject.AddPropertyEnum("YAxis", this.YAxis, StiSeriesYAxis.LeftYAxis);
			jObject.AddPropertyEnum("LineStyle", this.LineStyle, StiPenStyle.Solid);
			jObject.AddPropertyFloat("LineWidth", this.LineWidth, 2f);
			jObject.AddPropertyEnum("ShowZeros", this.ShowZeros, StiEmptyCellsAs.Ignore);
			jObject.AddPropertyEnum("ShowNulls", this.ShowNulls, StiEmptyCellsAs.Ignore);

			return jObject;
		}
		
		public override void LoadFromJsonObject(JObject jObject)
		{
			// Base properties load first. The loop below reads only the six keys this class
			// writes, leaves any absent setting at its current value and passes over the keys
			// handled by the base.
			base.LoadFromJsonObject(jObject);

			foreach (var property in jObject.Properties())
			{
				switch (property.Name)
				{
					case "SeriesType":
						this.SeriesType = property.DeserializeEnum<StiChartSeriesType>();
						break;

                    case "YAxis":
                        this.YAxis = property.DeserializeEnum<StiSeriesYAxis>();
                        break;

                    case "LineStyle":
						this.LineStyle = property.DeserializeEnum<StiPenStyle>();
						break;

					case "LineWidth":
						this.LineWidth = property.DeserializeFloat();
						break;

					case "ShowZeros":
						this.ShowZeros = property.DeserializeEnum<StiEmptyCellsAs>();
						break;

					case "ShowNulls":
						this.ShowNulls = property.DeserializeEnum<StiEmptyCellsAs>();
						break;
				}
			}
		}
        #endregion

        #region Properties.Serialization
        [StiSerializable]
		[DefaultValue(StiSeriesYAxis.LeftYAxis)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Browsable(false)]
		public virtual StiSeriesYAxis YAxis { get; set; }

		[StiSerializable]
		[DefaultValue(StiPenStyle.Solid)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Browsable(false)]
		public virtual StiPenStyle LineStyle { get; set; }
		#endregion

		#region object.override
		/// <summary>
		/// Each step multiplies the running code by 397 and XORs in one setting, and unchecked
		/// makes the product wrap on overflow instead of throwing. For example, a running code of
		/// 10 and a setting of 3 give 10 * 397 = 3970, then 3970 ^ 3 = 3969. Step order matters, so
		/// swapping two settings that hold different values gives a different code.
		/// </summary>
		public override int GetUniqueCode()
		{
			var hash = base.GetUniqueCode();
			unchecked
			{
				hash = (hash * 397) ^ (int)this.SeriesType;
				hash = (hash * 397) ^ (int)this.YAxis;
				hash = (hash * 397) ^ (int)this.LineStyle;
				// LineWidth is a float, so its hash code is mixed in rather than an int cast,
				// which would drop the fraction.
				hash = (hash * 397) ^ this.LineWidth.GetHashCode();
				hash = (hash * 397) ^ (int)this.ShowNulls;
				hash = (hash * 397) ^ (int)this.ShowZeros;
			}
			return hash;
		}
		#endregion

		#region Properties
		[Browsable(false)]
		[JsonIgnore]
		public override string LocalizedName => Loc.Get("PropertyMain", "Value");

		[StiSerializable(StiSerializeTypes.SerializeToDesigner)]
		[DefaultValue(StiChartSeriesType.ClusteredColumn)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Browsable(false)]
		public virtual StiChartSeriesType SeriesType { get; set; } = StiChartSeriesType.ClusteredColumn;

		[StiSerializable]
		[Description("Gets or sets line width of series.")]
		[DefaultValue(2f)]
		[Browsable(false)]
		public virtual float LineWidth { get; set; } = 2;

		[StiSerializable]
		[DefaultValue(StiEmptyCellsAs.Ignore)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Browsable(false)]

		public virtual StiEmptyCellsAs ShowZeros { get; set; } = StiEmptyCellsAs.Ignore;

		[StiSerializable]
		[DefaultValue(StiEmptyCellsAs.Ignore)]
		[TypeConverter(typeof(StiEnumConverter))]
		[Browsable(false)]
		public virtual StiEmptyCellsAs ShowNulls { get; set; } = StiEmptyCellsAs.Ignore;

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueChartMeter;
		#endregion

		#region Methods
		public StiValueChartMeter()
		{
		}

		/// <summary>
		/// Sets only the series type. YAxis, LineStyle, LineWidth, ShowZeros and ShowNulls keep
		/// their initial values.
		/// </summary>
		public StiValueChartMeter(string expression, string label, StiChartSeriesType seriesType) : base(expression, label)
		{
			this.SeriesType = seriesType;
		}

		public StiValueChartMeter(string key, string expression, string label, StiChartSeriesType seriesType) : base(key, expression, label)
		{
			this.SeriesType = seriesType;
		}

		public StiValueChartMeter(string key, string expression, string label, StiChartSeriesType seriesType, StiSeriesYAxis yAxis, StiPenStyle lineStyle, float lineWidth) : base(key, expression, label)
		{
			this.SeriesType = seriesType;
			this.YAxis = yAxis;
			this.LineStyle = lineStyle;
			this.LineWidth = lineWidth;
		}

		public StiValueChartMeter(string key, string expression, string label, StiChartSeriesType seriesType, StiSeriesYAxis yAxis, StiPenStyle lineStyle, float lineWidth, StiEmptyCellsAs showZeros, StiEmptyCellsAs showNulls) : base(key, expression, label)
		{
			this.SeriesType = seriesType;
			this.YAxis = yAxis;
			this.LineStyle = lineStyle;
			this.LineWidth = lineWidth;
            this.ShowZeros = showZeros;
            this.ShowNulls = showNulls;
		}
        #endregion
    }
}
