/*
 * Holds strip and trend-line chart settings as property bags that round-trip through JSON. Each
 * class writes its properties to a JObject in SaveToJsonObject and reads them back in
 * LoadFromJsonObject by matching property names. The static LoadFromJson builds a fresh instance
 * first, so keys missing from the JSON keep the initializer values. The default passed to most
 * save calls is the same value as the property's DefaultValue attribute, and often its initializer
 * too, so a default changed in one place should be changed in the others. Clone makes shallow
 * copies.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// A strip has a title, a title color, a fill brush, an orientation and a value span. MinValue
    /// and MaxValue are kept as strings and are neither parsed nor compared in this class.
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartStrips : IStiJsonReportObject, ICloneable, IStiChartStrips
    {
        /// <summary>
        /// Each property is written by a typed helper. For the color, the orientation and the two
        /// value strings, the third argument (Green, Horizontal, "0" and "1") equals the property's
        /// DefaultValue attribute.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyColor(nameof(TitleColor), TitleColor, Color.Green);
            // StripBrush gets no default argument, unlike the properties around it; its initial
            // value is a transparent solid brush.
            jObject.AddPropertyBrush(nameof(StripBrush), StripBrush);
            jObject.AddPropertyEnum(nameof(Orientation), Orientation, Report.Chart.StiStrips.StiOrientation.Horizontal);
            jObject.AddPropertyString(nameof(MinValue), MinValue, "0");
            jObject.AddPropertyString(nameof(MaxValue), MaxValue, "1");

            return jObject;
        }

        /// <summary>
        /// Overlays the JSON onto the current instance. Properties are applied in the order they
        /// appear, names not listed in the switch are ignored, and properties absent from the JSON
        /// leave current values untouched, so loading into an existing object merges rather than
        /// resets it.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text):
                        Text = property.DeserializeString();
                        break;

                    case nameof(TitleColor):
                        TitleColor = property.DeserializeColor();
                        break;

                    case nameof(StripBrush):
                        StripBrush = property.DeserializeBrush();
                        break;

                    case nameof(Orientation):
                        Orientation = property.DeserializeEnum<Report.Chart.StiStrips.StiOrientation>();
                        break;

                    case nameof(MinValue):
                        MinValue = property.DeserializeString();
                        break;

                    case nameof(MaxValue):
                        MaxValue = property.DeserializeString();
                        break;
                }
            }
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone and the original share the same
        /// StripBrush object. Changing that brush's state affects both, while assigning a new brush
        /// to one leaves the other unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Text starts as an empty string, matching its DefaultValue attribute, and is saved with
        /// the null-or-empty helper rather than with a default argument.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets strip title text.")]
        [DefaultValue("")]
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets foreground color of title.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets foreground color of title.")]
        [DefaultValue(typeof(Color), "Green")]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Color TitleColor { get; set; } = Color.Green;

        /// <summary>
        /// Gets or sets brush which will be used for drawing strips.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets brush which will be used for drawing strips.")]
        public StiBrush StripBrush { get; set; } = new StiSolidBrush(Color.Transparent);

        /// <summary>
        /// Gets or sets horizontal or vertical orientation of strips.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets horizontal or vertical orientation of strips.")]
        [DefaultValue(Report.Chart.StiStrips.StiOrientation.Horizontal)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public Report.Chart.StiStrips.StiOrientation Orientation { get; set; }

        /// <summary>
        /// Gets or sets minimal value of strip.
        /// </summary>
        [DefaultValue("0")]
        [StiSerializable]
        [Description("Gets or sets minimal value of strip.")]
        public string MinValue { get; set; } = "0";

        /// <summary>
        /// Gets or sets maximal value of strip.
        /// </summary>
        [DefaultValue("1")]
        [StiSerializable]
        [Description("Gets or sets maximal value of strip.")]
        public string MaxValue { get; set; } = "1";

        /// <summary>
        /// Leaves every property at its initial value, which LoadFromJson relies on to supply
        /// defaults for missing keys.
        /// </summary>
        public StiChartStrips()
        {

        }

        /// <summary>
        /// Sets five properties but not Orientation, which has no initializer and so keeps the zero
        /// value of its enum.
        /// </summary>
        public StiChartStrips(string text, string minValue, string maxValue, Color titleColor, StiBrush stripBrush)
        {
            Text = text;
            MinValue = minValue;
            MaxValue = maxValue;
            TitleColor = titleColor;
            StripBrush = stripBrush;
        }

        /// <summary>
        /// This overload carries the StiUniversalConstructor attribute and, unlike the
        /// five-argument one, also sets Orientation, so all six saved properties come from its
        /// arguments.
        /// </summary>
        [StiUniversalConstructor("Strips")]
        public StiChartStrips(string text, string minValue, string maxValue, Color titleColor, StiBrush stripBrush, Report.Chart.StiStrips.StiOrientation orientation)
        {
            Text = text;
            MinValue = minValue;
            MaxValue = maxValue;
            TitleColor = titleColor;
            StripBrush = stripBrush;
            Orientation = orientation;
        }

        /// <summary>
        /// Builds a fresh instance and then overlays the JSON, so an empty JObject yields an object
        /// with its initial values, such as MinValue "0" and MaxValue "1".
        /// </summary>
        public static StiChartStrips LoadFromJson(JObject json)
        {
            var chartStrips = new StiChartStrips();
            chartStrips.LoadFromJsonObject(json);

            return chartStrips;
        }
    }

    /// <summary>
    /// A trend line has its trend type, the pen used to draw it (style, color and width), and
    /// KeyValueMeter, a string meter value for the percentile trend.
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartTrendLine : IStiJsonReportObject, ICloneable, IStiChartTrendLine
    {
        /// <summary>
        /// Type is written against default(StiChartTrendLineType), the enum's zero value, and
        /// LineStyle against Solid. LineColor is written against Black and LineWidth against 1,
        /// which match their initializers. KeyValueMeter goes through the null-or-empty helper and
        /// starts as null because it has no initializer.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(KeyValueMeter), KeyValueMeter);
            jObject.AddPropertyEnum(nameof(Type), Type, default(StiChartTrendLineType));
            jObject.AddPropertyEnum(nameof(LineStyle), LineStyle, StiPenStyle.Solid);
            jObject.AddPropertyColor(nameof(LineColor), LineColor, Color.Black);
            jObject.AddPropertyFloat(nameof(LineWidth), LineWidth, 1);

            return jObject;
        }

        /// <summary>
        /// Follows the same merge rules as the strips loader: unknown names are skipped and absent
        /// ones keep their current values. LineWidth is read back as a float.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(KeyValueMeter):
                        KeyValueMeter = property.DeserializeString();
                        break;

                    case nameof(Type):
                        Type = property.DeserializeEnum<StiChartTrendLineType>();
                        break;

                    case nameof(LineStyle):
                        LineStyle = property.DeserializeEnum<StiPenStyle>();
                        break;

                    case nameof(LineColor):
                        LineColor = property.DeserializeColor();
                        break;

                    case nameof(LineWidth):
                        LineWidth = property.DeserializeFloat();
                        break;
                }
            }
        }

        /// <summary>
        /// A shallow copy, but every field here is a struct, a float, an enum or an immutable
        /// string, so the copy does not share mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Gets or sets type trend line.
        /// </summary>
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets type trend line.")]
        [DefaultValue("")]
        public StiChartTrendLineType Type { get; set; }

        /// <summary>
        /// Gets or sets color which will be used for drawing trend line.
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("Gets or sets color which will be used for drawing trend line.")]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Color LineColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets trend line style.
        /// </summary>
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets trend line style.")]
        [DefaultValue(StiPenStyle.Solid)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiPenStyle LineStyle { get; set; }

        /// <summary>
        /// Gets or sets trend line width.
        /// </summary>
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets trend line width.")]
        [DefaultValue(1f)]
        public float LineWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets meter value for Percentile.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string KeyValueMeter { get; set; }

        /// <summary>
        /// Leaves LineColor at Black and LineWidth at 1 from their initializers, KeyValueMeter
        /// null, and Type and LineStyle at their enum zero values.
        /// </summary>
        public StiChartTrendLine()
        {

        }

        /// <summary>
        /// The only constructor with parameters, and it sets all five saved properties.
        /// </summary>
        [StiUniversalConstructor("TrendLine")]
        public StiChartTrendLine(string keyValueMeter, StiChartTrendLineType type, Color lineColor, StiPenStyle lineStyle, float lineWidth)
        {
            KeyValueMeter = keyValueMeter;
            Type = type;
            LineColor = lineColor;
            LineStyle = lineStyle;
            LineWidth = lineWidth;
        }

        /// <summary>
        /// For an empty JObject, the result equals a default-constructed trend line, for example
        /// with LineWidth 1 and LineColor Black.
        /// </summary>
        public static StiChartTrendLine LoadFromJson(JObject json)
        {
            var chartTrendLine = new StiChartTrendLine();
            chartTrendLine.LoadFromJsonObject(json);

            return chartTrendLine;
        }
    }

}
