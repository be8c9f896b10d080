/*
 * Draws the name of one Sankey node as a text label beside the node's rectangle, on its left or
 * right side. The constructor stores the series, rectangle, name and side. Draw takes the font,
 * colors, brush and border from the chart's series-label settings and scales the font and spacing
 * by the context zoom.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    public class StiSankeyLabelGeom : StiCellGeom
    {
        #region Properties

        public IStiSeries Series { get; }

        public RectangleF NodeRect { get; }

        public string NodeName { get; }

        public bool LabelOnLeft { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Always false, so no point ever hits the label.
        /// </summary>
        public override bool Contains(float x, float y)
        {
            return false;
        }

        public override void Draw(StiContext context)
        {
            // Both early returns happen before the smoothing push, so the push and pop below stay
            // balanced.
            if (string.IsNullOrEmpty(NodeName))
                return;

            var nodeLabels = ((StiChart)Series.Chart).SeriesLabels as StiSeriesLabels;
            var font = nodeLabels?.Font;

            if (font == null)
                return;

            context.PushSmoothingModeToAntiAlias();

            var drawFont = StiFontGeom.ChangeFontSize(font, font.Size * context.Options.Zoom);

            var format = context.GetDefaultStringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = LabelOnLeft ? StringAlignment.Far : StringAlignment.Near;

            var nameSize = context.MeasureString(NodeName, drawFont);
            var gap = 4 * context.Options.Zoom;
            // The rectangle extends one text height above and below the node, so centred text
            // lines up with the node's middle. Example: node Y=100, height 20, text height 10
            // gives Y=90, height 40, centre 110.
            var nameRect = LabelOnLeft
                ? new RectangleF(NodeRect.X - nameSize.Width - gap, NodeRect.Y - nameSize.Height, nameSize.Width, NodeRect.Height + nameSize.Height * 2)
                : new RectangleF(NodeRect.Right + gap, NodeRect.Y - nameSize.Height, nameSize.Width, NodeRect.Height + nameSize.Height * 2);

            // Color Text
            var textColor = nodeLabels.LabelColor;
            // A fully transparent label color falls back to dark gray.
            if (textColor.A == 0)
                textColor = Color.FromArgb(60, 60, 60);

            // Label background (Brush, Border)
            var bgColor = StiBrush.ToColor(nodeLabels.Brush);
            if (bgColor.A > 0 || nodeLabels.DrawBorder)
            {
                // The box is one text height tall, centred on the node, and gap/2 wider than the
                // text on each side.
                var boundsRect = new RectangleF(nameRect.X - gap / 2, NodeRect.Y + (NodeRect.Height - nameSize.Height) / 2, nameSize.Width + gap, nameSize.Height);

                if (bgColor.A > 0)
                    context.FillRectangle(nodeLabels.Brush, boundsRect.X, boundsRect.Y, boundsRect.Width, boundsRect.Height);

                if (nodeLabels.DrawBorder)
                {
                    if (nodeLabels.BorderColor.A > 0)
                        context.DrawRectangle(new StiPenGeom(nodeLabels.BorderColor), boundsRect.X, boundsRect.Y, boundsRect.Width, boundsRect.Height);
                }
            }

            // The text is drawn after the background so it sits on top.
            context.DrawString(NodeName, drawFont, new StiSolidBrush(textColor), nameRect, format);
            context.PopSmoothingMode();
        }

        #endregion

        #region ctor

        public StiSankeyLabelGeom(IStiSeries series, RectangleF nodeRect, string nodeName, bool labelOnLeft)
            : base(nodeRect)
        {
            Series = series;
            NodeRect = nodeRect;
            NodeName = nodeName;
            LabelOnLeft = labelOnLeft;
        }

        #endregion
    }
}
