using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// Draws a range selector element: the area of its values over its arguments, in the accent of its style, above an
    /// axis that names the first and the last argument. The viewer's range selector draws its handles over it.
    /// </summary>
    public class StiRangeSelectorElementGdiPainter : StiElementGdiPainter
    {
        #region Methods
        /// <summary>
        /// The height of the axis under the area: one line of the element's font and a margin, in pixels of the screen.
        /// </summary>
        public static int MeasureXAxisHeight(IStiElement element)
        {
            var font = StiDashboardStyleHelper.GetFont(element);
            return (int)Math.Ceiling((font?.GetHeight() ?? 13f) + StiScaleUI.I4);
        }

        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            var rangeSelector = element as StiRangeSelectorElement;
            if (rangeSelector == null) return;

            var dataTable = StiElementDataCache.TryToGetOrCreate(element);
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(g, rect, element);
                return;
            }

            var argumentIndex = dataTable.Meters.IndexOf(dataTable.Meters.FirstOrDefault(m => m.Key == rangeSelector.GetArgumentMeter()?.Key));
            var valueIndex = dataTable.Meters.IndexOf(dataTable.Meters.FirstOrDefault(m => m.Key == rangeSelector.GetValueMeter()?.Key));
            if (argumentIndex < 0 || valueIndex < 0 || dataTable.Rows.Count == 0) return;

            var axisHeight = MeasureXAxisHeight(element);
            var area = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, Math.Max(0, (float)rect.Height - axisHeight));
            var values = dataTable.Rows.Select(r => StiValueHelper.TryToDouble(r[valueIndex])).ToList();
            var max = Math.Max(values.Max(), 0);
            var min = Math.Min(values.Min(), 0);
            var range = max - min == 0 ? 1 : max - min;
            var step = values.Count > 1 ? area.Width / (values.Count - 1) : area.Width;

            var points = values.Select((v, i) => new PointF(area.X + i * step, area.Bottom - (float)((v - min) / range) * area.Height)).ToList();
            points.Insert(0, new PointF(area.X, area.Bottom));
            points.Add(new PointF(points.Last().X, area.Bottom));

            var colors = StiDashboardStyleHelper.GetControlStyle(element);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(Color.FromArgb(120, colors.SelectedBackColor)))
                g.FillPolygon(brush, points.ToArray());

            var font = StiDashboardStyleHelper.GetFont(element);
            var axisRect = new RectangleF(area.X, area.Bottom, area.Width, axisHeight);
            using (var brush = new SolidBrush(StiDashboardStyleHelper.GetForeColor(element, colors.ForeColor)))
            using (var near = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center })
            using (var far = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(dataTable.Rows.First()[argumentIndex]?.ToString(), font, brush, axisRect, near);
                g.DrawString(dataTable.Rows.Last()[argumentIndex]?.ToString(), font, brush, axisRect, far);
            }
        }
        #endregion
    }
}
