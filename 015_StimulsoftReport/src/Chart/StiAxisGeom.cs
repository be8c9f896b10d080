using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws an axis at the left or at the bottom of the plot: its line, a tick and a label at each position, and
    /// its title beyond the labels.
    /// </summary>
    public class StiAxisGeom : StiCellGeom
    {
        #region Properties
        public StiAxis Axis { get; }

        public StiAxisAreaCoreXF Core { get; }

        public bool IsLeft { get; }

        public List<float> Positions { get; }

        public List<string> Labels { get; }
        #endregion

        public override void Draw(StiContext context)
        {
            var plot = Core.PlotRect;
            var pen = new StiPenGeom(Axis.LineColor, Axis.LineWidth) { PenStyle = Axis.LineStyle };
            var ticks = Axis.Ticks;
            var segments = new List<StiSegmentGeom>
            {
                IsLeft ? new StiLineSegmentGeom(plot.Left, plot.Top, plot.Left, plot.Bottom) : new StiLineSegmentGeom(plot.Left, plot.Bottom, plot.Right, plot.Bottom)
            };
            if (ticks.Visible)
            {
                foreach (var position in Positions)
                {
                    segments.Add(IsLeft
                        ? new StiLineSegmentGeom(plot.Left - ticks.Length, position, plot.Left, position)
                        : new StiLineSegmentGeom(position, plot.Bottom, position, plot.Bottom + ticks.Length));
                }
            }
            foreach (var segment in segments)
                context.DrawPath(pen, new List<StiSegmentGeom> { segment }, plot);

            var font = new StiFontGeom(Axis.Labels.Font);
            var sf = context.GetGenericStringFormat();
            var tickLength = ticks.Visible ? ticks.Length : 0;
            for (var index = 0; index < Positions.Count && index < Labels.Count; index++)
            {
                var size = context.MeasureString(Labels[index] ?? string.Empty, font);
                RectangleF rect;
                if (IsLeft)
                {
                    sf.Alignment = StringAlignment.Far;
                    rect = new RectangleF(plot.Left - tickLength - 2 - size.Width - 2, Positions[index] - size.Height / 2, size.Width + 2, size.Height);
                }
                else
                {
                    sf.Alignment = StringAlignment.Center;
                    rect = new RectangleF(Positions[index] - size.Width / 2 - 1, plot.Bottom + tickLength + 2, size.Width + 2, size.Height);
                }
                context.DrawString(Labels[index], font, Axis.Labels.Color, rect, sf);
            }

            var title = Axis.Title;
            if (!string.IsNullOrEmpty(title.Text))
            {
                var titleFont = new StiFontGeom(title.Font);
                var size = context.MeasureString(title.Text, titleFont);
                sf.Alignment = StringAlignment.Center;
                var rect = IsLeft
                    ? new RectangleF(ClientRectangle.Left, plot.Top, size.Height, plot.Height)
                    : new RectangleF(plot.Left, ClientRectangle.Bottom - size.Height, plot.Width, size.Height);
                if (IsLeft)
                    context.Geoms.Add(new StiTextGeom(title.Text, titleFont, title.Color, rect, sf) { Angle = 90 });
                else
                    context.DrawString(title.Text, titleFont, title.Color, rect, sf);
            }
        }

        public StiAxisGeom(StiAxis axis, StiAxisAreaCoreXF core, bool isLeft, RectangleF areaRect, List<float> positions, List<string> labels)
            : base(areaRect)
        {
            this.Axis = axis;
            this.Core = core;
            this.IsLeft = isLeft;
            this.Positions = positions;
            this.Labels = labels;
        }
    }
}
