using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the label of one value: its brush, border and text.
    /// </summary>
    public class StiSeriesLabelsGeom : StiCellGeom
    {
        public StiSeriesLabels Labels { get; }

        public string Text { get; }

        /// <summary>
        /// Gets the color of the text: the labels' color, or the color of a condition that the value meets.
        /// </summary>
        public Color LabelColor { get; }

        public override void Draw(StiContext context)
        {
            context.FillRectangle(Labels.Brush, ClientRectangle);
            if (Labels.DrawBorder && Labels.BorderColor.A != 0)
                context.DrawRectangle(new StiPenGeom(Labels.BorderColor), ClientRectangle);

            var sf = context.GetGenericStringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            var rect = ClientRectangle;
            rect.Inflate(2, 0);
            context.DrawString(Text, new StiFontGeom(Labels.Font), LabelColor, rect, sf);
        }

        public StiSeriesLabelsGeom(StiSeriesLabels labels, string text, RectangleF clientRectangle, Color? labelColor = null) : base(clientRectangle)
        {
            this.Labels = labels;
            this.Text = text;
            this.LabelColor = labelColor ?? labels.LabelColor;
        }
    }
}
