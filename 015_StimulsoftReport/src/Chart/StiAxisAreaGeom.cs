using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the plot of an area with axes: its brush, the interlacing and grid lines at the steps of the values, the right
    /// grid lines at the steps of the right axis, and its border; the series and the axes are its children.
    /// </summary>
    public class StiAxisAreaGeom : StiAreaGeom
    {
        #region Properties
        public StiAxisAreaCoreXF Core { get; }

        /// <summary>
        /// The values at the steps of the value axis.
        /// </summary>
        public List<double> Steps { get; }

        /// <summary>
        /// The places (down the plot) of the steps of the right axis, at which the right grid lines are drawn.
        /// </summary>
        public List<float> RightPositions { get; set; } = new List<float>();
        #endregion

        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            var area = (StiAxisArea)Area;
            if (area.ShowShadow)
                context.DrawCachedShadow(rect, StiShadowSides.All, context.Options.IsPrinting);
            context.FillRectangle(area.Brush, rect);

            var interlacing = Core.IsHorizontal ? area.InterlacingVert : area.InterlacingHor;
            var lines = Core.IsHorizontal ? area.GridLinesVert : area.GridLinesHor;
            for (var index = 0; index < Steps.Count; index++)
            {
                var coord = Core.GetValueCoord(Steps[index]);
                if (interlacing.Visible && index % 2 == 1)
                {
                    var previous = Core.GetValueCoord(Steps[index - 1]);
                    var band = Core.IsHorizontal
                        ? new RectangleF(previous, rect.Y, coord - previous, rect.Height)
                        : new RectangleF(rect.X, coord, rect.Width, previous - coord);
                    context.FillRectangle(interlacing.InterlacedBrush, band);
                }
                if (lines.Visible && lines.Style != StiPenStyle.None)
                {
                    var pen = new StiPenGeom(lines.Color) { PenStyle = lines.Style };
                    context.DrawPath(pen, new List<StiSegmentGeom>
                    {
                        Core.IsHorizontal ? new StiLineSegmentGeom(coord, rect.Top, coord, rect.Bottom) : new StiLineSegmentGeom(rect.Left, coord, rect.Right, coord)
                    }, rect);
                }
            }

            // The right grid lines: across the plot at the steps of the right axis, as the grid lines at the values.
            var linesRight = area.GridLinesHorRight;
            if (linesRight != null && linesRight.Visible && linesRight.Style != StiPenStyle.None)
            {
                var pen = new StiPenGeom(linesRight.Color) { PenStyle = linesRight.Style };
                foreach (var coord in RightPositions)
                    context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(rect.Left, coord, rect.Right, coord) }, rect);
            }

            if (area.BorderColor.A != 0)
                context.DrawRectangle(new StiPenGeom(area.BorderColor, area.BorderThickness), rect);
        }

        public StiAxisAreaGeom(StiAxisArea area, RectangleF clientRectangle, StiAxisAreaCoreXF core, List<double> steps)
            : base(area, clientRectangle)
        {
            this.Core = core;
            this.Steps = steps;
        }
    }
}
