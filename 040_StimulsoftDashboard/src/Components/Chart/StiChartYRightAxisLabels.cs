/*
 * Label settings for a chart's right Y axis, with JSON save and load and a default check.
 * SaveToJsonObject writes eight label properties, and LoadFromJsonObject lets the base class read
 * the object first before setting those eight properties by name. IsDefault compares the same
 * properties against the defaults used when saving, with Font and Color checked through their
 * ShouldSerialize methods. TextAlignment is overridden to default to Center, and a universal
 * constructor registered as "Labels" sets seven of the properties at once.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiChartYRightAxisLabels : StiChartAxisLabels
    {
        #region IStiJsonReportObject

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyFloat(nameof(Angle), Angle, 0f);
            jObject.AddPropertyStringNullOrEmpty(nameof(TextBefore), TextBefore);
            jObject.AddPropertyStringNullOrEmpty(nameof(TextAfter), TextAfter);
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyEnum(nameof(Placement), Placement, StiLabelsPlacement.AutoRotation);
            jObject.AddPropertyColor(nameof(Color), Color, global::System.Drawing.Color.Transparent);
            jObject.AddPropertyEnum(nameof(TextAlignment), TextAlignment, StiHorAlignment.Center);
            jObject.AddPropertyFloat(nameof(Step), Step, 0f);

            return jObject;
        }

        /// <summary>
        /// The loop runs after base.LoadFromJsonObject, so any name that both handle ends up with
        /// the value set here.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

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

        /// <summary>
        /// Example: Angle 45 with everything else at its default gives false. TextBefore and
        /// TextAfter are compared with "", so a null text also makes IsDefault false.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            !ShouldSerializeFont() &&
            !ShouldSerializeColor() &&
            Placement == StiLabelsPlacement.AutoRotation &&
            TextAlignment == StiHorAlignment.Center &&
            TextAfter == "" &&
            TextBefore == "" &&
            Angle == 0 &&
            Step == 0;
        #endregion IStiJsonReportObject

        #region Properties

        /// <summary>
        /// The Center default appears in the initializer, in this attribute, in the
        /// SaveToJsonObject default and in IsDefault, so all four must change together.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiHorAlignment.Center)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets label text alignment.")]
        [StiCategory("Common")]
        [StiOrder(7)]
        public override StiHorAlignment TextAlignment { get; set; } = StiHorAlignment.Center;

        #endregion Properties

        #region Methods

        public StiChartYRightAxisLabels()
        {
        }

        /// <summary>
        /// Step is not a parameter, so this constructor leaves it at whatever value it already has.
        /// </summary>
        [StiUniversalConstructor("Labels")]
        public StiChartYRightAxisLabels(string textBefore, string textAfter, float angle, System.Drawing.Font font, StiLabelsPlacement placement, global::System.Drawing.Color color, StiHorAlignment textAlignment)
        {
            TextBefore = textBefore;
            TextAfter = textAfter;
            Angle = angle;
            Font = font;
            Placement = placement;
            Color = color;
            TextAlignment = textAlignment;
        }

        #endregion Methods
    }
}
