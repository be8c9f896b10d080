using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The labels of an axis of a chart element: the text before and after each value, the angle,
    /// font, color, alignment and placement of the labels and the step between them (0 is automatic).
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartAxisLabels : IStiJsonReportObject, IStiDefault, ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            var labels = (StiChartAxisLabels)MemberwiseClone();
            labels.Font = Font?.Clone() as Font;
            return labels;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyFloat(nameof(Angle), Angle, 0f);
            jObject.AddPropertyStringNullOrEmpty(nameof(TextBefore), TextBefore);
            jObject.AddPropertyStringNullOrEmpty(nameof(TextAfter), TextAfter);
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyEnum(nameof(Placement), Placement, StiLabelsPlacement.AutoRotation);
            jObject.AddPropertyColor(nameof(Color), Color, System.Drawing.Color.Transparent);
            jObject.AddPropertyEnum(nameof(TextAlignment), TextAlignment, StiHorAlignment.Right);
            jObject.AddPropertyFloat(nameof(Step), Step, 0f);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Angle):
                        this.Angle = property.DeserializeFloat();
                        break;

                    case nameof(TextBefore):
                        this.TextBefore = property.DeserializeString();
                        break;

                    case nameof(TextAfter):
                        this.TextAfter = property.DeserializeString();
                        break;

                    case nameof(Font):
                        this.Font = property.DeserializeFont(this.Font);
                        break;

                    case nameof(Placement):
                        this.Placement = property.DeserializeEnum<StiLabelsPlacement>();
                        break;

                    case nameof(Color):
                        this.Color = property.DeserializeColor();
                        break;

                    case nameof(TextAlignment):
                        this.TextAlignment = property.DeserializeEnum<StiHorAlignment>();
                        break;

                    case nameof(Step):
                        this.Step = property.DeserializeFloat();
                        break;
                }
            }
        }
        #endregion

        #region IStiDefault
        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeFont() &&
            !ShouldSerializeColor() &&
            Placement == StiLabelsPlacement.AutoRotation &&
            TextAlignment == StiHorAlignment.Right &&
            string.IsNullOrEmpty(TextAfter) &&
            string.IsNullOrEmpty(TextBefore) &&
            Angle == 0 &&
            Step == 0;
        #endregion

        #region Methods
        protected bool ShouldSerializeFont()
        {
            return !(Font != null && Font.Name == "Arial" && Font.Size == 8 && Font.Style == FontStyle.Regular);
        }

        protected bool ShouldSerializeColor()
        {
            return Color != System.Drawing.Color.Transparent;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        [StiCategory("Common")]
        [StiOrder(1)]
        [Description("Gets or sets the angle of the labels.")]
        public float Angle { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Common")]
        [StiOrder(2)]
        [Description("Gets or sets the text before each label.")]
        public string TextBefore { get; set; } = "";

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Common")]
        [StiOrder(3)]
        [Description("Gets or sets the text after each label.")]
        public string TextAfter { get; set; } = "";

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(4)]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Description("Gets or sets the font of the labels.")]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        [DefaultValue(StiLabelsPlacement.AutoRotation)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiCategory("Common")]
        [StiOrder(5)]
        [Description("Gets or sets the placement of the labels.")]
        public StiLabelsPlacement Placement { get; set; } = StiLabelsPlacement.AutoRotation;

        /// <summary>
        /// Transparent takes the color of the chart's style.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [StiCategory("Common")]
        [StiOrder(6)]
        [Description("Gets or sets the color of the labels.")]
        public Color Color { get; set; } = System.Drawing.Color.Transparent;

        [StiSerializable]
        [DefaultValue(StiHorAlignment.Right)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiCategory("Common")]
        [StiOrder(7)]
        [Description("Gets or sets label text alignment.")]
        public virtual StiHorAlignment TextAlignment { get; set; } = StiHorAlignment.Right;

        [StiSerializable]
        [DefaultValue(0f)]
        [StiCategory("Common")]
        [StiOrder(8)]
        [Description("Gets or sets the step between the labels; 0 is automatic.")]
        public float Step { get; set; }
        #endregion

        public StiChartAxisLabels()
        {
        }

        [StiUniversalConstructor("Labels")]
        public StiChartAxisLabels(string textBefore, string textAfter, float angle, Font font, StiLabelsPlacement placement, Color color, StiHorAlignment textAlignment)
        {
            TextBefore = textBefore;
            TextAfter = textAfter;
            Angle = angle;
            Font = font;
            Placement = placement;
            Color = color;
            TextAlignment = textAlignment;
        }
    }
}
