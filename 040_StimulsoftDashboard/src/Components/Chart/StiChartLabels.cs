/*
 * Holds the label settings of a dashboard chart element and serializes them to and from JSON.
 * Position and Style act as proxies: each reads the owning Element's chart kind and routes the
 * value to a hidden, kind-specific slot, such as PiePosition, RadarPosition or AxisPosition.
 * Element must therefore be assigned before these proxies, ShouldSerializePosition,
 * ShouldSerializeStyle, IsDefault or either JSON method is used. The ShouldSerialize methods and
 * IsDefault compare each slot with its own default value.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// Label options for one chart element; the separate position and style slots let each chart
    /// kind keep its own setting while sharing one object.
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartLabels : IStiJsonReportObject, IStiChartLabels
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Builds a JSON object from the current settings. Color and enum values are passed
        /// together with the default they are compared against. Position goes through the proxy, so
        /// only the slot for the current chart kind is written.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // The font helper's name says it is tied to the Arial 8 default that the Font
            // initializer and ShouldSerializeFont also use.
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyStringIfNotEmpty(nameof(TextAfter), TextAfter);
            jObject.AddPropertyStringIfNotEmpty(nameof(TextBefore), TextBefore);
            // Transparent matches the ForeColor initializer and ShouldSerializeForeColor.
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);
            jObject.AddPropertyEnum(nameof(Style), Style, StiChartLabelsStyle.CategoryValue);
            jObject.AddPropertyEnum(nameof(AxisStyle), AxisStyle, StiChartLabelsStyle.CategoryValue);
            jObject.AddPropertyEnum(nameof(HeatmapStyle), HeatmapStyle, StiChartLabelsStyle.Value);
            // Reading Position here can also reset a stored Inside AxisPosition to None on a
            // non-stacked chart, so saving can change state.
            jObject.AddPropertyEnum(nameof(Position), Position);
            jObject.AddPropertyBool(nameof(AutoRotate), AutoRotate);
            jObject.AddPropertyBool(nameof(WordWrap), WordWrap);
            jObject.AddPropertyInt(nameof(Width), Width);

            return jObject;
        }

        /// <summary>
        /// Applies each JSON property by name and ignores any name not listed. Properties absent
        /// from the JSON keep their current values. Position is written through the proxy setter,
        /// so the value lands in the slot for the chart kind Element has at load time.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                // Property order in the JSON does not matter, because each case sets an
                // independent member.
                switch (jProperty.Name)
                {
                    case nameof(Font):
                        // The current Font is passed along with the JSON property, so the helper
                        // has a font to fall back on or build from.
                        this.Font= StiJsonReportObjectHelper.DeserializeFont(jProperty, this.Font);
                        break;

                    case nameof(TextAfter):
                        this.TextAfter = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    case nameof(TextBefore):
                        this.TextBefore = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    // "Color" is accepted as an alias so JSON written under the obsolete Color
                    // property still loads into ForeColor.
                    case nameof(ForeColor):
                    case "Color":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;

                    // For example, on a pie chart a loaded Position value is stored in
                    // PiePosition; on a column chart it is stored in AxisPosition.
                    case nameof(Position):
                        this.Position = StiJsonReportObjectHelper.DeserializeEnum<StiChartLabelsPosition>(jProperty);
                        break;

                    case nameof(Style):
                        this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiChartLabelsStyle>(jProperty);
                        break;

                    case nameof(AxisStyle):
                        this.AxisStyle = StiJsonReportObjectHelper.DeserializeEnum<StiChartLabelsStyle>(jProperty);
                        break;

                    case nameof(HeatmapStyle):
                        this.HeatmapStyle = StiJsonReportObjectHelper.DeserializeEnum<StiChartLabelsStyle>(jProperty);
                        break;

                    case nameof(AutoRotate):
                        this.AutoRotate = StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(WordWrap):
                        this.WordWrap = StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(Width):
                        this.Width = StiJsonReportObjectHelper.DeserializeInt(jProperty);
                        break;
                }
            }
        }

        /// <summary>
        /// MemberwiseClone copies all enum, bool, int, color and string values and shares the
        /// Element reference. Only Font is replaced with its own copy.
        /// </summary>
        public object Clone()
        {
            var labels = MemberwiseClone() as StiChartLabels;

            // Without this line the clone and the original would share one Font instance. This
            // line requires Font to be non-null.
            labels.Font = this.Font.Clone() as Font;            

            return labels;
        }
        #endregion

        #region IStiChartLabels
        /// <summary>
        /// Visible proxy for the hidden per-kind position slots. It needs a non-null Element,
        /// because both accessors read its chart-kind flags without a null check.
        /// </summary>
        [StiCategory("Common")]
        [TypeConverter("Stimulsoft.Base.Localization.StiChartLabelsPositionConverter, Stimulsoft.Dashboard, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")] 
        [Editor("Stimulsoft.Dashboard.Design.Components.StiChartLabelsPositionEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiOrder((int)Order.Position)]
        [Description("Gets or sets a position of the labels.")]
		[RefreshProperties(RefreshProperties.All)]
        public virtual StiChartLabelsPosition Position 
        {
            // The first matching test wins, so a chart that reports several kinds resolves to the
            // earliest branch. For example, a sunburst chart that is not also a pie or 3D pie
            // reads DoughnutPosition.
            get 
            {
                if (Element.IsPieChart)
                    return this.PiePosition;

                if (Element.IsPie3dChart)
                    return this.Pie3dPosition;

                // Doughnut and sunburst charts share a single slot.
                if (Element.IsDoughnutChart || Element.IsSunburstChart)
                    return this.DoughnutPosition;

                if (Element.IsFunnelChart)
                    return this.FunnelPosition;

                if (Element.IsPictorialStackedChart)
                    return this.PictorialStackedPosition;

                if (Element.IsTreemapChart)
                    return this.TreemapPosition;

                if (Element.IsHeatmapChart)
                    return this.HeatmapPosition;

                if (Element.IsRadarChart)
                    return this.RadarPosition;

                // 3D axis area charts use the ClusteredColumn3dPosition slot.
                if (Element.IsAxisAreaChart3D)
                    return this.ClusteredColumn3dPosition;

                if (Element.IsLineChart3D)
                    return this.Line3dPosition;

                // Any kind not matched above uses the shared axis slot. The setter's final else
                // writes to the same slot.
                // Inside is kept for axis labels only on stacked charts. Reading Position on any
                // other chart that uses this slot resets the stored AxisPosition to None, so this
                // getter can change state.
                if (!Element.IsStackedChart && this.AxisPosition == StiChartLabelsPosition.Inside)
                {
                    this.AxisPosition = StiChartLabelsPosition.None;
                    return StiChartLabelsPosition.None;
                }

                return this.AxisPosition;
            }
            // Mirrors the getter's order of tests, so a value that is set is read back from the
            // same slot. The getter's Inside-to-None reset on non-stacked axis charts is the one
            // exception.
            set 
            {

                if (Element.IsPieChart)
                    this.PiePosition = value;

                else if (Element.IsPie3dChart)
                    this.Pie3dPosition = value;

                else if (Element.IsDoughnutChart || Element.IsSunburstChart)
                    this.DoughnutPosition = value;

                else if (Element.IsFunnelChart)
                    this.FunnelPosition = value;

                else if (Element.IsPictorialStackedChart)
                    this.PictorialStackedPosition = value;

                else if (Element.IsTreemapChart)
                    this.TreemapPosition = value;

                else if (Element.IsHeatmapChart)
                    this.HeatmapPosition = value;

                else if (Element.IsRadarChart)
                    this.RadarPosition = value;

                else if (Element.IsAxisAreaChart3D)
                    this.ClusteredColumn3dPosition = value;

                else if (Element.IsLineChart3D)
                    this.Line3dPosition = value;

                else
                    this.AxisPosition = value;
            }
		}

        /// <summary>
        /// Reports whether the position slot for the current chart kind differs from that slot's
        /// default. The tests are independent ifs, so any kind flag on Element whose slot is
        /// non-default returns true.
        /// </summary>
        private bool ShouldSerializePosition()
        {
            if (Element.IsAxisAreaChart3D && this.ClusteredColumn3dPosition != StiChartLabelsPosition.Auto) return true;
            if (Element.IsLineChart3D && this.Line3dPosition != StiChartLabelsPosition.Auto) return true;

            if (Element.IsPieChart && this.PiePosition != StiChartLabelsPosition.Auto) return true;
            if (Element.IsPie3dChart && this.Pie3dPosition != StiChartLabelsPosition.Auto) return true;
            
            if (Element.IsDoughnutChart && this.DoughnutPosition != StiChartLabelsPosition.Auto) return true;
            if (Element.IsFunnelChart && this.FunnelPosition != StiChartLabelsPosition.Auto) return true;
            // Pictorial stacked charts default to Outside, not Auto, matching the
            // PictorialStackedPosition initializer.
            if (Element.IsPictorialStackedChart && this.PictorialStackedPosition != StiChartLabelsPosition.Outside) return true;
            if (Element.IsTreemapChart && this.TreemapPosition != StiChartLabelsPosition.Auto) return true;
            if (Element.IsHeatmapChart && this.HeatmapPosition != StiChartLabelsPosition.Auto) return true;
            // Radar and axis slots default to None rather than Auto.
            if (Element.IsRadarChart && this.RadarPosition != StiChartLabelsPosition.None) return true;
            if (Element.IsAxisAreaChart && this.AxisPosition != StiChartLabelsPosition.None) return true;

            return false;
        }

        /// <summary>
        /// Shared slot for every chart kind not matched by a specific branch of Position. It is
        /// hidden in the property grid, and Position edits it.
        /// </summary>
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.None)]
		[RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public virtual StiChartLabelsPosition AxisPosition { get; set; } = StiChartLabelsPosition.None;

		/// <summary>
		/// Radar slot; its default is None, like AxisPosition.
		/// </summary>
		[StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.None)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition RadarPosition { get; set; } = StiChartLabelsPosition.None;

        [StiSerializable]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]  
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets value which enables or disables auto rotate mode drawing of the labels.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.AutoRotate)]
		public virtual bool AutoRotate { get; set; } = false;

        /// <summary>
        /// ForeColor is written only when it is not Transparent, its initial value.
        /// </summary>
        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }

        /// <summary>
        /// Kept for compatibility; it reads and writes ForeColor directly, so both names always
        /// show the same value.
        /// </summary>
        [Browsable(false)]
        [Obsolete("The 'Labels.Color' property is obsolete. Please use the 'Labels.ForeColor' property instead of.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color Color
        {
            get
            {
                return this.ForeColor;
            }
            set
            {
                this.ForeColor = value;
            }
        }

        /// <summary>
        /// Returns false only for a non-null regular Arial font of exactly 8 points, the
        /// initializer's value. A null Font counts as non-default.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return !((this.Font != null) && (this.Font.Name == "Arial") && (this.Font.SizeInPoints == 8f) && (this.Font.Style == FontStyle.Regular));
        }

		/// <summary>
		/// Proxy for two style slots: heatmap charts use HeatmapStyle and all other charts use
		/// AxisStyle.
		/// </summary>
		[TypeConverter(typeof(StiEnumConverter))]
		[StiSerializable]
        [DefaultValue(StiChartLabelsStyle.CategoryValue)]
		[StiCategory("Common")]
		[Editor("Stimulsoft.Dashboard.Design.Components.StiChartLabelsStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiOrder((int)Order.Style)]
        [Description("Gets or sets a style of the labels.")]
        public virtual StiChartLabelsStyle Style
        {
            // Unlike the setter, this accessor reads Element without a null check, so Element must
            // be assigned first.
            get
            {
                if (Element.IsHeatmapChart)
                    return this.HeatmapStyle;

                else
                    return this.AxisStyle;
            }
            set
            {
				// With no Element assigned, as inside the constructors, the value goes to
				// AxisStyle.
				if (this.Element != null && this.Element.IsHeatmapChart)
                    this.HeatmapStyle = value;
                else
                    this.AxisStyle = value;
            }
        }

        /// <summary>
        /// Each slot is compared with its own default: Value for heatmap charts and CategoryValue
        /// for all others.
        /// </summary>
        private bool ShouldSerializeStyle()
        {
            return (Element.IsHeatmapChart && this.HeatmapStyle != StiChartLabelsStyle.Value) || (!Element.IsHeatmapChart && this.AxisStyle != StiChartLabelsStyle.CategoryValue);
        }

		/// <summary>
		/// Default Value differs from AxisStyle's CategoryValue default.
		/// </summary>
		[StiSerializable]
        [DefaultValue(StiChartLabelsStyle.Value)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsStyle HeatmapStyle { get; set; } = StiChartLabelsStyle.Value;
        
        [DefaultValue(false)]
        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets word wrap.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.WordWrap)]
        public bool WordWrap { get; set; } = false;

        /// <summary>
        /// Fixed label width. Zero is both the default and the value the IsDefault check expects.
        /// </summary>
        [DefaultValue(0)]
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets fixed width of series labels.")]
        [StiOrder((int)Order.Width)]
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                // A negative value is ignored and the previous width is kept. For example, setting
                // -5 on a new object leaves Width at 0.
                if (value < 0)
                {
                    return;
                }
                this.width = value;
            }
        }

        /// <summary>
        /// Backing field for Width; the setter keeps it at zero or above.
        /// </summary>
        private int width;
        #endregion        

        /// <summary>
        /// True when every setting checked below still holds its initial value.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                // Style is read through its proxy, so this check needs Element and compares
                // whichever style slot the current chart kind selects.
                return
                    !ShouldSerializeForeColor() &&
                    !ShouldSerializeFont() &&
                    !AutoRotate && 
                    this.AxisPosition == StiChartLabelsPosition.None &&
                    this.Pie3dPosition == StiChartLabelsPosition.Auto &&
                    this.PiePosition == StiChartLabelsPosition.Auto &&
                    this.DoughnutPosition == StiChartLabelsPosition.Auto &&
                    this.FunnelPosition == StiChartLabelsPosition.Auto &&
                    this.TreemapPosition == StiChartLabelsPosition.Auto &&
                    this.HeatmapPosition == StiChartLabelsPosition.Auto &&
                    this.RadarPosition == StiChartLabelsPosition.None &&
                    this.ClusteredColumn3dPosition == StiChartLabelsPosition.Auto &&
                    this.Line3dPosition == StiChartLabelsPosition.Auto &&
                    this.Style == StiChartLabelsStyle.CategoryValue &&
                    this.TextAfter == "" &&
                    this.TextBefore == "" &&
                    !this.WordWrap && 
                    this.Width == 0;
            }
        }

        /// <summary>
        /// Owning chart element. Position, Style and the serialization helpers read its chart-kind
        /// flags to choose a slot.
        /// </summary>
        [Browsable(false)]
        public StiChartElement Element { get; set; }

		#region Style interpreteters
		/// <summary>
		/// Each slot below holds the position for one chart kind and is reached through Position.
		/// All start at Auto except PictorialStackedPosition.
		/// </summary>
		[StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition PiePosition { get; set; } = StiChartLabelsPosition.Auto;

        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition Pie3dPosition { get; set; } = StiChartLabelsPosition.Auto;
		
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition ClusteredColumn3dPosition { get; set; } = StiChartLabelsPosition.Auto;
		
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition Line3dPosition { get; set; } = StiChartLabelsPosition.Auto;
		
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition DoughnutPosition { get; set; } = StiChartLabelsPosition.Auto;
		
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition FunnelPosition { get; set; } = StiChartLabelsPosition.Auto;

        /// <summary>
        /// Starts at Outside, which is also the default ShouldSerializePosition compares against.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiChartLabelsPosition.Outside)]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public virtual StiChartLabelsPosition PictorialStackedPosition { get; set; } = StiChartLabelsPosition.Outside;

        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition HeatmapPosition { get; set; } = StiChartLabelsPosition.Auto;
		
        [StiSerializable]        
        [DefaultValue(StiChartLabelsPosition.Auto)]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public virtual StiChartLabelsPosition TreemapPosition { get; set; } = StiChartLabelsPosition.Auto;
		#endregion

		#region IStiChartLabels.ForeColor
		/// <summary>
		/// Transparent is both the initial value and the value for which nothing is serialized.
		/// </summary>
		[StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets a color which will be used for the labels drawing.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.ForeColor)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color ForeColor { get; set; } = Color.Transparent;
		#endregion

		#region IStiChartLabels.Font
        /// <summary>
        /// Returns or sets font which will be used for the labels drawing.
        /// </summary>
		[StiSerializable]
        [Description("Gets or set a font which will be used for the labels drawing.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.Font)]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		public Font Font { get; set; } = new Font("Arial", 8);
		#endregion

        #region AxisStyle
        /// <summary>
        /// Style slot used for every chart kind except heatmap.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiChartLabelsStyle.CategoryValue)]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public virtual StiChartLabelsStyle AxisStyle { get; set; } = StiChartLabelsStyle.CategoryValue;
        #endregion

        #region IStiChartLabels.TextAfter
        /// <summary>
        /// Empty by default. JSON saving writes it only when it is not empty, and IsDefault
        /// requires it to be empty.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
        [Description("Gets or sets string which will be output after the labels string representation.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.TextAfter)]
		public string TextAfter { get; set; } = "";
		#endregion

		#region IStiChartLabels.TextBefore
        [DefaultValue("")]
        [StiSerializable]
        [Description("Gets or sets string which will be output before the labels string representation.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.TextBefore)]
		public string TextBefore { get; set; } = "";
		#endregion

        #region Constructors
        /// <summary>
        /// Leaves every member at its initializer value and Element unset. Element must be assigned
        /// before Position or Style is read.
        /// </summary>
        public StiChartLabels()
        {
        }

        /// <summary>
        /// Assigns AxisPosition directly instead of going through Position, so this constructor
        /// works without an Element.
        /// </summary>
        public StiChartLabels(StiChartLabelsPosition position, StiChartLabelsStyle style, Font font, Color foreColor,
            string textBefore, string textAfter, bool autoRotate)
        {
            this.AxisPosition = position;
            // Element is still null here, so the Style setter stores the value in AxisStyle.
            this.Style = style;
            // The font is stored as given; a null font is not replaced with the Arial default.
            this.Font = font;
            this.ForeColor = foreColor;
            this.TextBefore = textBefore;
            this.TextAfter = textAfter;
            this.AutoRotate = autoRotate;
        }

        /// <summary>
        /// Sets every slot directly except the 3D and pictorial stacked ones, which keep their
        /// initializer defaults.
        /// </summary>
        [StiUniversalConstructor("Labels")]
        public StiChartLabels(StiChartLabelsPosition axisPosition, StiChartLabelsPosition piePosition, StiChartLabelsPosition pie3dPosition, StiChartLabelsPosition doughnutPosition,
            StiChartLabelsPosition funnelPosition, StiChartLabelsPosition treemapPosition, StiChartLabelsPosition heatmapPosition,
            StiChartLabelsPosition radarPosition, StiChartLabelsStyle style, Font font, Color foreColor, string textBefore, string textAfter, bool autoRotate, int width, bool wordWrap)
        {
            this.AxisPosition = axisPosition;
            this.PiePosition = piePosition;
            this.Pie3dPosition = pie3dPosition;
            this.DoughnutPosition = doughnutPosition;
            this.FunnelPosition = funnelPosition;
            this.TreemapPosition = treemapPosition;
            this.HeatmapPosition = heatmapPosition;
            this.RadarPosition = radarPosition;
            this.Style = style;
            this.Font = font;
            this.ForeColor = foreColor;
            this.TextBefore = textBefore;
            this.TextAfter = textAfter;
            this.AutoRotate = autoRotate;
            // Goes through the Width setter, so a negative width leaves the field at 0.
            this.Width = width;
            this.WordWrap = wordWrap;
        }
        #endregion

        /// <summary>
        /// Numeric keys used in the StiOrder attributes above to order the label properties.
        /// </summary>
        public enum Order
        {
            AutoRotate = 1,
            BackColor = 2,
            Font = 3,
            ForeColor = 4,
            Position = 5,
            Style = 6,
            TextAfter = 7,
            TextBefore = 8,
            Width = 9,
            WordWrap = 10
        }
    }
}
