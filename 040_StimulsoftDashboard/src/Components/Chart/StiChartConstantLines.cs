/*
 * Describes a constant line drawn on a chart at a given axis value, with its label text and text
 * position, pen style, color and width. The axis value is kept as a string. SaveToJsonObject and
 * LoadFromJsonObject share nameof keys. The static LoadFromJson builds a new instance and fills it
 * through LoadFromJsonObject, so absent keys keep the initializer values. Three constructors let
 * callers set the line with or without its text position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartConstantLines : IStiJsonReportObject, ICloneable, IStiChartConstantLines
    {
        #region IStiJson
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // Text uses the null-or-empty helper with no default argument. The other calls pass
            // the defaults Solid, Black, 1, "1" and LeftTop, which match the DefaultValue
            // attributes on those properties.
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyEnum(nameof(LineStyle), LineStyle, StiPenStyle.Solid);
            jObject.AddPropertyColor(nameof(LineColor), LineColor, Color.Black);
            jObject.AddPropertyFloat(nameof(LineWidth), LineWidth, 1f);
            // AxisValue stays a string in JSON as well, so a value such as "25.5" is saved and
            // restored as text, with no numeric parsing here.
            jObject.AddPropertyString(nameof(AxisValue), AxisValue, "1");
            jObject.AddPropertyEnum(nameof(Position), Position, StiTextPosition.LeftTop);
            
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Keys are matched in any order, and unknown names are ignored. A missing key leaves
            // the current value, which under LoadFromJson is the property's initial value.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Position):
                        this.Position = StiJsonReportObjectHelper.DeserializeEnum<StiTextPosition>(property);
                        break;

                    case nameof(Text):
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(LineStyle):
                        this.LineStyle = StiJsonReportObjectHelper.DeserializeEnum<StiPenStyle>(property);
                        break;

                    case nameof(LineColor):
                        this.LineColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(LineWidth):
                        this.LineWidth = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(AxisValue):
                        this.AxisValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion
        #region ICloneable
        public object Clone()
        {
            // A shallow copy suffices because all members are enums, a Color struct, a float or
            // immutable strings, so the clone and the source share nothing that can change.
            return this.MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Gets or sets text position at constant line.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTextPosition.LeftTop)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Gets or sets text position at constant line.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiTextPosition Position { get; set; }

        /// <summary>
        /// Gets or sets constant line text.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets constant line text.")]
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets constant line style.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Gets or sets constant line style.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Gets or sets color which will be used for drawing constant line.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(StiColorConverter))]
        [Description("Gets or sets color which will be used for drawing constant line.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual Color LineColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets Y axis value through what the constant line is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue("1")]
        [Description("Gets or sets Y axis value through what the constant line is drawn.")]
        public virtual string AxisValue { get; set; } = "1";

        /// <summary>
        /// Gets or sets constant line width.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        [Description("Gets or sets constant line width.")]
        public float LineWidth { get; set; } = 1f;

        /// <summary>
        /// Follows the System.ComponentModel ShouldSerialize naming convention. It repeats the
        /// Black default from the DefaultValue attribute, so both must change together.
        /// </summary>
        private bool ShouldSerializeLineColor()
        {
            return this.LineColor != Color.Black;
        }

        public static StiChartConstantLines LoadFromJson(JObject json)
        {
            // The new instance starts from the property initializers. A JSON object holding only
            // Text therefore still yields a solid black line of width 1 at axis value "1".
            var lines = new StiChartConstantLines();
            lines.LoadFromJsonObject(json);

            return lines;
        }

        public StiChartConstantLines()
        {
        }

        /// <summary>
        /// Sets five of the six values. Position is not assigned and has no initializer, so it
        /// holds default(StiTextPosition), the enum's zero value.
        /// </summary>
        public StiChartConstantLines(string text, string axisValue, Color lineColor, StiPenStyle lineStyle, float lineWidth)
        {
            this.Text = text;
            this.AxisValue = axisValue;
            this.LineColor = lineColor;
            this.LineStyle = lineStyle;
            this.LineWidth = lineWidth;
        }

        /// <summary>
        /// Sets all six values in parameter order, extending the five-argument constructor above
        /// with Position.
        /// </summary>
        [StiUniversalConstructor("ConstantLines")]
        public StiChartConstantLines(string text, string axisValue, Color lineColor, StiPenStyle lineStyle, float lineWidth, StiTextPosition position)
        {
            this.Text = text;
            this.AxisValue = axisValue;
            this.LineColor = lineColor;
            this.LineStyle = lineStyle;
            this.LineWidth = lineWidth;
            this.Position = position;
        }
    }
}
