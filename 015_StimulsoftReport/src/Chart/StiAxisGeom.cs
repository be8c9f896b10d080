using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws an axis at the left or at the bottom of the plot (or, the opposite axes, at its right or top): its line, a tick and a label at each position, and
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

        /// <summary>
        /// The axis stands at the other side: at the right of the plot (a vertical axis) or at its top.
        /// </summary>
        public bool IsOpposite { get; }
        #endregion

        public override void Draw(StiContext context)
        {
            var plot = Core.PlotRect;
            var pen = new StiPenGeom(Axis.LineColor, Axis.LineWidth) { PenStyle = Axis.LineStyle };
            var ticks = Axis.Ticks;
            // The edge of the plot the axis stands at, and the way out from the plot (-1 to the left or up).
            var edge = IsLeft ? (IsOpposite ? plot.Right : plot.Left) : (IsOpposite ? plot.Top : plot.Bottom);
            var outward = IsLeft ? (IsOpposite ? 1 : -1) : (IsOpposite ? -1 : 1);
            var segments = new List<StiSegmentGeom>
            {
                IsLeft ? new StiLineSegmentGeom(edge, plot.Top, edge, plot.Bottom) : new StiLineSegmentGeom(plot.Left, edge, plot.Right, edge)
            };
            if (ticks.Visible)
            {
                foreach (var position in Positions)
                {
                    segments.Add(IsLeft
                        ? new StiLineSegmentGeom(edge + outward * ticks.Length, position, edge, position)
                        : new StiLineSegmentGeom(position, edge, position, edge + outward * ticks.Length));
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
                    sf.Alignment = IsOpposite ? StringAlignment.Near : StringAlignment.Far;
                    var x = IsOpposite ? edge + tickLength + 2 : edge - tickLength - 2 - size.Width - 2;
                    rect = new RectangleF(x, Positions[index] - size.Height / 2, size.Width + 2, size.Height);
                }
                else
                {
                    sf.Alignment = StringAlignment.Center;
                    var y = IsOpposite ? edge - tickLength - 2 - size.Height : edge + tickLength + 2;
                    rect = new RectangleF(Positions[index] - size.Width / 2 - 1, y, size.Width + 2, size.Height);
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
                    ? new RectangleF(IsOpposite ? ClientRectangle.Right - size.Height : ClientRectangle.Left, plot.Top, size.Height, plot.Height)
                    : new RectangleF(plot.Left, IsOpposite ? ClientRectangle.Top : ClientRectangle.Bottom - size.Height, plot.Width, size.Height);
                if (IsLeft)
                    context.Geoms.Add(new StiTextGeom(title.Text, titleFont, title.Color, rect, sf) { Angle = IsOpposite ? -90 : 90 });
                else
                    context.DrawString(title.Text, titleFont, title.Color, rect, sf);
            }
        }

        public StiAxisGeom(StiAxis axis, StiAxisAreaCoreXF core, bool isLeft, RectangleF areaRect, List<float> positions, List<string> labels, bool isOpposite = false)
            : base(areaRect)
        {
            this.IsOpposite = isOpposite;
            this.Axis = axis;
            this.Core = core;
            this.IsLeft = isLeft;
            this.Positions = positions;
            this.Labels = labels;
        }
    }
}
