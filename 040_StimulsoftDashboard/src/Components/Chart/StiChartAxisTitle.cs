/*
 * Base data for a chart axis title, covering its font, text, color, alignment, position and
 * visibility, with JSON round-tripping, cloning and a default test. SaveToJsonObject and
 * LoadFromJsonObject use the same nameof keys and are virtual, so derived classes can override
 * them to add their own values. The Arial 12 bold font default appears both in the property
 * initializer and in ShouldSerializeFont, which must agree. IsDefault combines the ShouldSerialize
 * checks with the initial values of the other properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base.Localization;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public abstract class StiChartAxisTitle : IStiChartAxisTitle, IStiDefault
    {
        #region IStiJson
        /// <summary>
        /// Each call that takes a default receives the property's initial value: Transparent color,
        /// Center alignment, Outside position and Visible true.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            
            jObject.AddPropertyFontArial12Bold(nameof(Font), Font);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyColor(nameof(Color), Color, Color.Transparent);
            jObject.AddPropertyEnum(nameof(Alignment), Alignment, StringAlignment.Center);
            jObject.AddPropertyEnum(nameof(Position), Position, StiTitlePosition.Outside);
            jObject.AddPropertyBool(nameof(Visible), Visible, true);
            
            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            // Keys missing from the object keep the current values, and unrecognised keys are
            // ignored. Loading into a fresh instance therefore yields the initializer values for
            // anything not stored.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Font):
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, Font);
                        break;

                    case nameof(Text):
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Color):
                        this.Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(Alignment):
                        this.Alignment = StiJsonReportObjectHelper.DeserializeEnum<StringAlignment>(property);
                        break;

                    case nameof(Position):
                        this.Position = StiJsonReportObjectHelper.DeserializeEnum<StiTitlePosition>(property);
                        break;

                    case nameof(Visible):
                        this.Visible = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion
        #region ICloneable
        public object Clone()
        {
            // MemberwiseClone copies only the Font reference, so the font is cloned separately to
            // stop the copy sharing that object with the source. Color is a struct and Text an
            // immutable string, so they need no extra step.
            var axTitle = MemberwiseClone() as StiChartAxisTitle;
            axTitle.Font = Font.Clone() as Font;

            return axTitle;
        }
		#endregion

        #region ShouldSerialize
        /// <summary>
        /// Private ShouldSerialize methods follow the System.ComponentModel naming convention,
        /// which lets designers and serializers ask whether a value differs from its default. Here
        /// Transparent counts as the default.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return Color != Color.Transparent;
        }

        private bool ShouldSerializeFont()
        {
            // Font has no DefaultValue attribute, so this method carries its default. A null font
            // counts as changed, and so does anything other than Arial at 12 points with Style
            // exactly Bold. For example, Arial 12 Bold Italic returns true.
            return Font == null ||
                   !(Font.Name == "Arial" && Font.SizeInPoints == 12 && Font.Style == FontStyle.Bold);
        }
        #endregion

		#region IStiDefault
		[Browsable(false)]
		public virtual bool IsDefault
		{
			get
			{
                // Every value must equal its initial state. A null Text fails because only an
                // empty string qualifies, and a null Font fails before ShouldSerializeFont is
                // reached. For example, Arial 12 Regular makes ShouldSerializeFont true, so
                // IsDefault is false.
                return Font != null &&
                       !ShouldSerializeFont() &&
		               !ShouldSerializeColor() &&
		               Text != null &&
		               Text.Length == 0 &&
                       Alignment == StringAlignment.Center &&
                       Position == StiTitlePosition.Outside &&
		               Visible;
			}
		}
		#endregion

        /// <summary>
        /// Gets or sets visibility of axis.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        [Description("Gets or sets visibility of axis.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Visible)]
        public virtual bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets title text alignment.
        /// </summary>
        [DefaultValue(StringAlignment.Center)]
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Gets or sets title text alignment.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Alignment)]
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;

        /// <summary>
        /// Gets or sets color which will be used for title drawing.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Description("Gets or sets color which will be used for title drawing.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Color)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Gets or set font which will be used for axis title drawing.
        /// </summary>
        [StiSerializable]
        [Description("Gets or set font which will be used for axis title drawing.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.Font)]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public Font Font { get; set; } = new Font("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// Gets or sets title text position.
        /// </summary>
        [DefaultValue(StiTitlePosition.Outside)]
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Gets or sets title text position.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Position)]
        public StiTitlePosition Position { get; set; } = StiTitlePosition.Outside;

        /// <summary>
        /// Gets or sets title text.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
        [Description("Gets or sets title text.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.Text)]
        public string Text { get; set; } = "";

        /// <summary>
        /// Leaves every property at its initializer, which is exactly the state IsDefault
        /// recognises.
        /// </summary>
        public StiChartAxisTitle()
        {
        }

        [StiUniversalConstructor("Title")]
        public StiChartAxisTitle(Font font, string text, Color color, StringAlignment alignment, StiTitlePosition position, bool visible)
        {
            // Values are stored as given. A null Text is kept as null rather than replaced with an
            // empty string, and a null font or text makes IsDefault false.
            this.Font = font;
            this.Text = text;
            this.Color = color;
            this.Alignment = alignment;
            this.Position = position;
            this.Visible = visible;
        }

        /// <summary>
        /// Supplies the numbers passed to the StiOrder attribute on the properties above; for
        /// example, Alignment carries 1 and Visible carries 8. Renumbering a member here changes
        /// the order value of every property that refers to it.
        /// </summary>
        public enum Order
        {
            Alignment = 1,
            Color = 2,
            Direction = 3,
            Font = 4,
            Placement = 5,
            Position = 6,
            Text = 7,
            Visible = 8,
        }
    }
}
