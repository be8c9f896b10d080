/*
 * Holds the font, color and optional value type used for chart legend labels, with JSON save and
 * load, a clone that duplicates the font, and default checks. The defaults are Arial 8 regular,
 * Transparent and a null ValueType. They appear in the property initializers, in
 * ShouldSerializeFont and ShouldSerializeColor, and in IsDefault, which combines those two methods
 * with a ValueType test. StiChartLegend uses IsDefault to decide whether its Labels need
 * serializing and whether the whole legend is default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using StiFont = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(Base.StiUniversalConverter))]
    public class StiChartLegendLabels : ICloneable, IStiChartLegendLabels, IStiFont, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Returns a JSON object that represents the current object.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject SaveToJsonObject(Base.StiJsonSaveMode mode)
        {
            var jObject = new Newtonsoft.Json.Linq.JObject();
            // Font is written by a helper named for the Arial 8 default that ShouldSerializeFont
            // also checks. Color passes Transparent as its default.
            jObject.AddPropertyFontArial8(nameof(Font), this.Font);
            jObject.AddPropertyColor(nameof(Color), this.Color, Color.Transparent);

            // ValueType is nullable; null means no value type was chosen, and in that case the key
            // is left out entirely.
            if (this.ValueType != null)
                jObject.AddPropertyEnum(nameof(ValueType), this.ValueType);

            return jObject;
        }

        /// <summary>
        /// Loads an object from a JSON object.
        /// </summary>
        public void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {

                    case nameof(Font):
                        // The current Font is handed to the helper along with the JSON property.
                        this.Font = Base.StiJsonReportObjectHelper.DeserializeFont(jProperty, this.Font);
                        break;

                    case nameof(Color):
                        this.Color = Base.StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;

                    case nameof(ValueType):
                        // The helper returns a plain enum value, so when this key is present
                        // ValueType becomes non-null. A missing key keeps the current value.
                        this.ValueType = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiSeriesLabelsValueType>(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // MemberwiseClone copies Color and ValueType, which are values. Font is a reference to
            // a System.Drawing.Font, so it is cloned to keep the copy's font separate from the
            // original's.
            StiChartLegendLabels labels = this.MemberwiseClone() as StiChartLegendLabels;
            labels.Font = this.Font.Clone() as StiFont;
            return labels;
        }
        #endregion

        #region Methods
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Transparent;
        }

        private bool ShouldSerializeFont()
        {
            // Returns false only for a non-null Arial font of exactly 8 points in regular style.
            // For example, Arial 8 Bold or a null Font returns true and is serialized.
            return !(this.Font != null && this.Font.Name == "Arial" && this.Font.SizeInPoints == 8 && this.Font.Style == FontStyle.Regular);
        }
        #endregion

        #region Properties.Editor
        [StiSerializable]
        [DefaultValue(null)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Design.StiChartSeriesLabelsValueTypeConverter))]
        [Description("Gets or sets which type of information will be shown in legend.")]
        [StiOrder(3)]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiChartSeriesLabelsValueTypeEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Report.Chart.StiSeriesLabelsValueType? ValueType { get; set; }

        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                // A null Font makes ShouldSerializeFont return true, so such labels never count as
                // default.
                return
                    !this.ShouldSerializeFont() &&
                    !this.ShouldSerializeColor() &&
                    this.ValueType == null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets color of legend labels drawing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Transparent")]
        [TypeConverter(typeof(Base.Drawing.Design.StiStyleColorConverter))]
        [StiCategory("Appearance")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets color of legend labels drawing.")]
        [StiOrder(1)]
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Gets or sets font which will be used for legend label drawing.
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("Gets or sets font which will be used for legend label drawing.")]
        [StiOrder(2)]
        [TypeConverter(typeof(Base.Drawing.Design.StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFont Font { get; set; } = new StiFont("Arial", 8);
        #endregion

        #region StiChartLegendLabels
        public StiChartLegendLabels()
        {
        }

        /// <summary>
        /// Leaves ValueType null, meaning no value type is chosen.
        /// </summary>
        public StiChartLegendLabels(StiFont font, Color color)
        {
            this.Font = font;
            this.Color = color;
        }

        [StiUniversalConstructor("Labels")]
        public StiChartLegendLabels(StiFont font, Color color, Report.Chart.StiSeriesLabelsValueType? valueType)
        {
            this.Font = font;
            this.Color = color;
            this.ValueType = valueType;
        }
        #endregion
    }
}
