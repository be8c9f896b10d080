#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A gauge style of the report: the back and border of a gauge and the brush of the text of its major tick
    /// labels. A gauge takes it by name (its CustomStyleName).
    /// </summary>
    public class StiGaugeStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBrush("Brush", Brush);
            jObject.AddPropertyColor("BorderColor", BorderColor);
            jObject.AddPropertyBrush("TickLabelMajorTextBrush", TickLabelMajorTextBrush);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Brush":
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "BorderColor":
                        this.BorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "TickLabelMajorTextBrush":
                        this.TickLabelMajorTextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.FromArgb(150, 150, 150);

        [StiSerializable]
        public StiBrush TickLabelMajorTextBrush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var gauge = component as StiGauge;
            if (gauge == null) return;

            if ((styleElements & StiStyleElements.Brush) > 0 && gauge.Brush != null)
                this.Brush = (StiBrush)gauge.Brush.Clone();

            if ((styleElements & StiStyleElements.Border) > 0 && gauge.Border != null)
                this.BorderColor = gauge.Border.Color;

            var label = GetMajorTickLabel(gauge);
            if ((styleElements & StiStyleElements.TextBrush) > 0 && label?.TextBrush != null)
                this.TickLabelMajorTextBrush = (StiBrush)label.TextBrush.Clone();
        }

        /// <summary>
        /// Gives the gauge the style's name, its back and border color, and the text brush to the major tick
        /// labels of its scales.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var gauge = component as StiGauge;
            if (gauge == null) return;

            gauge.CustomStyleName = Name;
            if (Brush != null)
                gauge.Brush = (StiBrush)Brush.Clone();

            if (gauge.Border != null)
            {
                gauge.Border = (StiBorder)gauge.Border.Clone();
                gauge.Border.Color = BorderColor;
            }

            foreach (StiScaleBase scale in gauge.Scales)
            {
                foreach (StiGaugeElement item in scale.Items)
                {
                    if ((item is StiLinearTickLabelMajor || item is StiRadialTickLabelMajor) && TickLabelMajorTextBrush != null)
                        ((StiTickLabelBase)item).TextBrush = (StiBrush)TickLabelMajorTextBrush.Clone();
                }
            }
        }

        private static StiTickLabelBase GetMajorTickLabel(StiGauge gauge)
        {
            foreach (StiScaleBase scale in gauge.Scales)
            {
                foreach (StiGaugeElement item in scale.Items)
                {
                    if (item is StiLinearTickLabelMajor || item is StiRadialTickLabelMajor)
                        return (StiTickLabelBase)item;
                }
            }
            return null;
        }

        /// <summary>
        /// Draws a preview of the style: its back, its border and its name in the text brush of the labels.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            StiDrawing.FillRectangle(g, Brush, (RectangleF)rect);
            using (var pen = new Pen(BorderColor))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var brush = new SolidBrush(StiBrush.ToColor(TickLabelMajorTextBrush)))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, brush, rect, format);
            }
        }
        #endregion

        #region this
        public StiGaugeStyle() : this(string.Empty)
        {
        }

        public StiGaugeStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
