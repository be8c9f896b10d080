#region Using directives
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The style of report components: brushes, font, border and text alignment. Each element
    /// is given to a component only while its AllowUse flag is set; the conditions say which
    /// components the style is meant for.
    /// </summary>
    public class StiStyle : StiBaseStyle
    {
        #region ICloneable
        /// <summary>
        /// Returns a copy of the style with copies of its brushes, font, border and conditions.
        /// </summary>
        public override object Clone()
        {
            var style = (StiStyle)base.Clone();

            style.Brush = (StiBrush)Brush?.Clone();
            style.TextBrush = (StiBrush)TextBrush?.Clone();
            style.NegativeTextBrush = (StiBrush)NegativeTextBrush?.Clone();
            style.Font = StiFontUtils.CloneFont(Font);
            style.Border = (StiBorder)Border?.Clone();
            style.Conditions = (StiStyleConditionsCollection)Conditions?.Clone();

            return style;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool("AllowUseBrush", AllowUseBrush, true);
            jObject.AddPropertyBool("AllowUseTextBrush", AllowUseTextBrush, true);
            jObject.AddPropertyBool("AllowUseNegativeTextBrush", AllowUseNegativeTextBrush, true);
            jObject.AddPropertyBool("AllowUseFont", AllowUseFont, true);
            jObject.AddPropertyBool("AllowUseBorderFormatting", AllowUseBorderFormatting, true);
            jObject.AddPropertyBool("AllowUseBorderSides", AllowUseBorderSides, true);
            jObject.AddPropertyBool("AllowUseHorAlignment", AllowUseHorAlignment);
            jObject.AddPropertyBool("AllowUseVertAlignment", AllowUseVertAlignment);
            jObject.AddPropertyBrush("Brush", Brush);
            jObject.AddPropertyBrush("TextBrush", TextBrush);
            jObject.AddPropertyBrush("NegativeTextBrush", NegativeTextBrush);
            jObject.AddPropertyFont("Font", Font);
            jObject.AddPropertyBorder("Border", Border);
            jObject.AddPropertyEnum("HorAlignment", HorAlignment, StiTextHorAlignment.Left);
            jObject.AddPropertyEnum("VertAlignment", VertAlignment, StiVertAlignment.Top);
            if (Conditions != null && Conditions.Count > 0)
                jObject.AddPropertyJObject("Conditions", StiJsonReportObjectHelper.Serialize.JObjectCollection(Conditions, mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "AllowUseBrush":
                        this.AllowUseBrush = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseTextBrush":
                        this.AllowUseTextBrush = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseNegativeTextBrush":
                        this.AllowUseNegativeTextBrush = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseFont":
                        this.AllowUseFont = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseBorderFormatting":
                        this.AllowUseBorderFormatting = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseBorderSides":
                        this.AllowUseBorderSides = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseHorAlignment":
                        this.AllowUseHorAlignment = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseVertAlignment":
                        this.AllowUseVertAlignment = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "Brush":
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "TextBrush":
                        this.TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "NegativeTextBrush":
                        this.NegativeTextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "Font":
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case "Border":
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case "HorAlignment":
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiTextHorAlignment>(property);
                        break;

                    case "VertAlignment":
                        this.VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;

                    case "Conditions":
                        this.Conditions.Clear();
                        foreach (var jCondition in ((JObject)property.Value).Properties())
                        {
                            var condition = new StiStyleCondition();
                            condition.LoadFromJsonObject((JObject)jCondition.Value);
                            this.Conditions.Add(condition);
                        }
                        break;
                }
            }
        }
        #endregion

        #region Properties.AllowUse
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBrush { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseTextBrush { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseNegativeTextBrush { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseFont { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which gives the colour, size, pen style and shadow of the border.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBorderFormatting { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which gives the sides of the border.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBorderSides { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowUseHorAlignment { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowUseVertAlignment { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the brush that fills the components.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiBrushConverter))]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        /// <summary>
        /// Gets or sets the brush of the text.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiBrushConverter))]
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);

        /// <summary>
        /// Gets or sets the brush of the text of negative values.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiBrush NegativeTextBrush { get; set; } = new StiSolidBrush(Color.Red);

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8f);

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable]
        [DefaultValue(StiTextHorAlignment.Left)]
        public StiTextHorAlignment HorAlignment { get; set; } = StiTextHorAlignment.Left;

        [StiSerializable]
        [DefaultValue(StiVertAlignment.Top)]
        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Top;

        /// <summary>
        /// The spacing of the lines, a factor of the font's line height (1 = single); the table of contents' painter spaces
        /// its heading lines by it.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        public double LineSpacing { get; set; } = 1;

        /// <summary>
        /// Gets or sets the image of the style.
        /// </summary>
        [Browsable(false)]
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the conditions that say which components the style is meant for.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(true)]
        [Editor("Stimulsoft.Report.Design.StiStyleConditionsCollectionEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public override StiStyleConditionsCollection Conditions { get; set; } = new StiStyleConditionsCollection();
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            if ((styleElements & StiStyleElements.Brush) > 0 && component is IStiBrush brush && brush.Brush != null)
                this.Brush = (StiBrush)brush.Brush.Clone();

            if ((styleElements & StiStyleElements.TextBrush) > 0 && component is IStiTextBrush textBrush && textBrush.TextBrush != null)
                this.TextBrush = (StiBrush)textBrush.TextBrush.Clone();

            if ((styleElements & StiStyleElements.Font) > 0 && component is IStiFont font && font.Font != null)
                this.Font = StiFontUtils.CloneFont(font.Font);

            if ((styleElements & StiStyleElements.Border) > 0 && component is IStiBorder border && border.Border != null)
                this.Border = (StiBorder)border.Border.Clone();

            if ((styleElements & StiStyleElements.TextOptions) > 0)
            {
                if (component is IStiTextHorAlignment horAlignment)
                    this.HorAlignment = horAlignment.HorAlignment;

                if (component is IStiVertAlignment vertAlignment)
                    this.VertAlignment = vertAlignment.VertAlignment;
            }
        }

        public override void SetStyleToComponent(StiComponent component)
        {
            if (AllowUseBrush && component is IStiBrush brush && Brush != null)
                brush.Brush = (StiBrush)Brush.Clone();

            if (AllowUseTextBrush && component is IStiTextBrush textBrush && TextBrush != null)
                textBrush.TextBrush = (StiBrush)TextBrush.Clone();

            if (AllowUseFont && component is IStiFont font && Font != null)
                font.Font = StiFontUtils.CloneFont(Font);

            if (component is IStiBorder border && Border != null)
            {
                if (AllowUseBorderFormatting && AllowUseBorderSides)
                {
                    border.Border = (StiBorder)Border.Clone();
                }
                else if (AllowUseBorderFormatting || AllowUseBorderSides)
                {
                    var newBorder = border.Border != null ? (StiBorder)border.Border.Clone() : new StiBorder();
                    if (AllowUseBorderSides)
                    {
                        newBorder.Side = Border.Side;
                    }
                    else
                    {
                        newBorder.Color = Border.Color;
                        newBorder.Size = Border.Size;
                        newBorder.Style = Border.Style;
                        newBorder.DropShadow = Border.DropShadow;
                        newBorder.ShadowSize = Border.ShadowSize;
                        newBorder.ShadowBrush = (StiBrush)Border.ShadowBrush?.Clone();
                        newBorder.Topmost = Border.Topmost;
                    }
                    border.Border = newBorder;
                }
            }

            if (AllowUseHorAlignment && component is IStiTextHorAlignment horAlignment)
                horAlignment.HorAlignment = HorAlignment;

            if (AllowUseVertAlignment && component is IStiVertAlignment vertAlignment)
                vertAlignment.VertAlignment = VertAlignment;
        }

        /// <summary>
        /// Draws a preview of the style: its brush, its border and, but as a paint value, its name in
        /// its font and text brush.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            g.FillRectangle(Brushes.White, rect);

            if (Brush != null && !StiBrush.IsTransparent(Brush))
            {
                using (var brush = StiBrush.GetBrush(Brush, rect))
                    g.FillRectangle(brush, rect);
            }

            if (paintImage && Image != null)
                g.DrawImage(Image, rect.X + 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height);

            if (Border != null && Border.Side != StiBorderSides.None)
            {
                using (var pen = new Pen(Border.Color, (float)Border.Size))
                {
                    var right = rect.Right - 1;
                    var bottom = rect.Bottom - 1;
                    if ((Border.Side & StiBorderSides.Left) > 0) g.DrawLine(pen, rect.X, rect.Y, rect.X, bottom);
                    if ((Border.Side & StiBorderSides.Right) > 0) g.DrawLine(pen, right, rect.Y, right, bottom);
                    if ((Border.Side & StiBorderSides.Top) > 0) g.DrawLine(pen, rect.X, rect.Y, right, rect.Y);
                    if ((Border.Side & StiBorderSides.Bottom) > 0) g.DrawLine(pen, rect.X, bottom, right, bottom);
                }
            }

            if (paintValue) return;

            using (var textBrush = new SolidBrush(StiBrush.ToColor(TextBrush)))
            using (var format = new StringFormat())
            {
                format.Alignment = HorAlignment == StiTextHorAlignment.Center ? StringAlignment.Center :
                    HorAlignment == StiTextHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;

                var font = Font ?? SystemFonts.DefaultFont;
                g.DrawString(Name, font, textBrush, rect, format);
            }
        }
        #endregion

        #region this
        public StiStyle() : this(string.Empty)
        {
        }

        public StiStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
