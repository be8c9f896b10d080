/*
 * Extends StiChartAxis for a chart's X axis with an optional title plus ShowEdgeValues and
 * StartFromZero, both of which start on Auto. Clone, the JSON pair and IsDefault all cover these
 * three additions, and each ShouldSerialize method reports whether its property differs from its
 * default. IsDefault is true only when the base axis is default, the title is present and default,
 * and both flags are Auto.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Dashboard.Components.Chart.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Components.Chart
{
	#region Enums
	#endregion

	[TypeConverter(typeof(StiXChartAxisConverter))]
	public class StiXChartAxis : StiChartAxis, IStiXChartAxis
	{
		#region ICloneable
		/// <summary>
		/// Title is reassigned from this.Title.Clone() cast with as. A null Title stays null, and a
		/// clone of any other type would also become null through the cast.
		/// </summary>
		public override object Clone()
		{
			var axis = base.Clone() as StiXChartAxis;
			axis.Title = this.Title?.Clone() as StiXChartAxisTitle;
			return axis;
		}
		#endregion

		#region Json
		public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = base.SaveToJsonObject(mode);

			// A null Title writes no Title key, so reloading that JSON leaves the target's own
			// title untouched.
			if (this.Title != null)
				jObject.AddPropertyJObject("Title", this.Title.SaveToJsonObject(mode));

			jObject.AddPropertyEnum("ShowEdgeValues", this.ShowEdgeValues, StiAutoBool.Auto);
			jObject.AddPropertyEnum("StartFromZero", this.StartFromZero, StiAutoBool.Auto);

			return jObject;
		}

		public override void LoadFromJsonObject(JObject jObject)
		{
			base.LoadFromJsonObject(jObject);

			foreach (var property in jObject.Properties())
			{
				switch (property.Name)
				{
					case "Title":
						// The saved title is loaded into the existing Title object. If Title is
						// null, the key is skipped and no title is created.
						this.Title?.LoadFromJsonObject(property.Value as JObject);
						break;

					case "ShowEdgeValues":
						this.ShowEdgeValues = property.DeserializeEnum<StiAutoBool>();
						break;

					case "StartFromZero":
						this.StartFromZero = property.DeserializeEnum<StiAutoBool>();
						break;
				}
			}
		}
        #endregion

        #region Properties.Serialization
        [StiSerializable]
		[DefaultValue(StiAutoBool.Auto)]
		[Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[TypeConverter(typeof(StiAutoBoolConverter))]
		[Description("Gets or sets value which indicates that first and last arguments on axis will be shown anyway.")]
		[StiOrder(3)]
		public StiAutoBool ShowEdgeValues { get; set; } = StiAutoBool.Auto;

		protected virtual bool ShouldSerializeShowEdgeValues()
		{
			return this.ShowEdgeValues != StiAutoBool.Auto;
		}

		[StiSerializable]
		[DefaultValue(StiAutoBool.Auto)]
		[TypeConverter(typeof(StiAutoBoolConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[Description("Gets or sets value which indicates that all arguments will be shows from zero.")]
		[StiOrder(4)]
		public virtual StiAutoBool StartFromZero { get; set; } = StiAutoBool.Auto;

		protected virtual bool ShouldSerializeStartFromZero()
		{
			return this.StartFromZero != StiAutoBool.Auto;
		}

		/// <summary>
		/// A null Title counts as needing serialization, so IsDefault is false for an axis without
		/// a title.
		/// </summary>
		protected bool ShouldSerializeTitle()
		{
			return (this.Title == null) || !this.Title.IsDefault;
		}

		[Browsable(false)]
		public override bool IsDefault =>
            base.IsDefault &&
            !this.ShouldSerializeTitle() &&
			!this.ShouldSerializeShowEdgeValues() &&
			!this.ShouldSerializeStartFromZero();

		[StiSerializable(StiSerializationVisibility.Class)]
		[StiOrder(5)]
		public StiXChartAxisTitle Title { get; set; } = new StiXChartAxisTitle();
		#endregion

		#region Methods
		/// <summary>
		/// Keeps the title created by the initializer and leaves both flags on Auto.
		/// </summary>
		public StiXChartAxis()
		{
		}

        /// <summary>
        /// Stores the given title in place of the one the initializer created.
        /// </summary>
        public StiXChartAxis(StiChartAxisLabels labels, StiXChartAxisTitle title) : base(labels)
        {
            this.Title = title;
        }

        public StiXChartAxis(StiChartAxisLabels labels, StiXChartAxisTitle title, bool visible) : base(labels, visible)
        {
            this.Title = title;
        }

        public StiXChartAxis(StiChartAxisLabels labels, StiChartAxisRange range, StiXChartAxisTitle title, bool visible, StiAutoBool startFromZero, StiAutoBool showEdgeValues) : base(labels, range, visible)
        {
            this.Title = title;
            this.StartFromZero = startFromZero;
            this.ShowEdgeValues = showEdgeValues;
        }
		#endregion
	}
}
