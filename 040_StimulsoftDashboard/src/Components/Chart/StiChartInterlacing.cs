/*
 * Holds the colour and visibility of a chart's interlaced bars and moves them to and from JSON, as
 * an abstract base that directional subclasses such as the vertical interlacing extend.
 * SaveToJsonObject writes the two values under the key names that LoadFromJsonObject reads back,
 * so a saved object restores to the same state. IsDefault and ShouldSerializeColor both treat
 * Transparent as the unset colour, which matches the property initializer and the parameterless
 * constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
	#region Enums
	#endregion

	[TypeConverter(typeof(StiUniversalConverter))]
	public abstract class StiChartInterlacing : ICloneable, IStiJsonReportObject
	{
		#region Json
		/// <summary>
		/// The key names here must match the case labels in LoadFromJsonObject, or a save and
		/// reload loses the value.
		/// </summary>
		public JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = new JObject();

			jObject.AddPropertyColor("Color", Color, Color.Transparent);
			jObject.AddPropertyBool("Visible", this.Visible, false);

			return jObject;
		}		
		
		public void LoadFromJsonObject(JObject jObject)
		{
			// Only the keys present are applied. Missing keys leave their properties at the
			// current values, and the switch passes over unknown keys.
			foreach (var property in jObject.Properties())
			{
				switch (property.Name)
				{
					case "Color":
						this.Color = property.DeserializeColor();
						break;

					case "Visible":
						this.Visible = property.DeserializeBool();
						break;

				}
			}
		}
        #endregion

        #region ICloneable
        public object Clone()
		{
			// A memberwise copy is complete for this class because Color is a struct and Visible a
			// bool, so the clone shares no state with the source.
			return this.MemberwiseClone() as StiChartInterlacing;
		}
		#endregion

		#region ShouldSerialize
		private bool ShouldSerializeColor()
		{
			return this.Color != Color.Transparent;
		}
		#endregion

		#region Properties.Serialization
		/// <summary>
		/// Sets a value indicating whether interlaced bars will be visible.
		/// </summary>
		[StiSerializable]
		[DefaultValue(false)]
		[Description("Gets or sets visibility of interlaced bars.")]
		[TypeConverter(typeof(StiBoolConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiOrder((int)StiChartInterlacing.Order.Visible)]
        [StiCategory("Common")]
		public bool Visible { get; set; }

        [Browsable(false)]
        public bool IsDefault =>
            (this.Color == Color.Transparent) &&
            (this.Visible == false);
        #endregion

        #region Properties
        [StiSerializable]
		[DefaultValue(typeof(Color), "Transparent")]
		[Description("Gets or sets color which used for drawing interlacing bar.")]
		[StiOrder((int)StiChartInterlacing.Order.Color)]
		[TypeConverter(typeof(StiStyleColorConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        public Color Color { get; set; } = Color.Transparent;
		#endregion

		#region Order
		/// <summary>
		/// Visible gets the value 2 by counting on from Color = 1. These values feed the StiOrder
		/// attributes on the properties above.
		/// </summary>
		public enum Order
		{
			Color = 1,
			Visible,
		}
		#endregion

		#region Methods
		public StiChartInterlacing()
		{
		}

		public StiChartInterlacing(Color color, bool visible)
		{
			this.Color = color;
			this.Visible = visible;
		}
        #endregion
    }
}
