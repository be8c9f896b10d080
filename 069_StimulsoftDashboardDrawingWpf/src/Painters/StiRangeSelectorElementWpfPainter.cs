using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    /// <summary>
    /// Draws a range selector element (the WPF side of StiRangeSelectorElementGdiPainter): the area of its values
    /// over its arguments, in the accent of its style, above an axis that names the first and the last argument.
    /// The viewer's range selector draws its handles over it.
    /// </summary>
    public class StiRangeSelectorElementWpfPainter : StiElementWpfPainter
    {
        #region Methods
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var rangeSelector = element as StiRangeSelectorElement;
            if (rangeSelector == null) return;

            var dataTable = StiElementDataCache.TryToGetOrCreate(element);
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(dc, rect, element);
                return;
            }

            var argumentIndex = dataTable.Meters.IndexOf(dataTable.Meters.FirstOrDefault(m => m.Key == rangeSelector.GetArgumentMeter()?.Key));
            var valueIndex = dataTable.Meters.IndexOf(dataTable.Meters.FirstOrDefault(m => m.Key == rangeSelector.GetValueMeter()?.Key));
            if (argumentIndex < 0 || valueIndex < 0 || dataTable.Rows.Count == 0) return;

            var axisHeight = StiRangeSelectorElementGdiPainter.MeasureXAxisHeight(element);
            var area = new Rect(rect.X, rect.Y, rect.Width, Math.Max(0, rect.Height - axisHeight));
            var values = dataTable.Rows.Select(r => StiValueHelper.TryToDouble(r[valueIndex])).ToList();
            var max = Math.Max(values.Max(), 0);
            var min = Math.Min(values.Min(), 0);
            var range = max - min == 0 ? 1 : max - min;
            var step = values.Count > 1 ? area.Width / (values.Count - 1) : area.Width;

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                context.BeginFigure(new Point(area.X, area.Bottom), true, true);
                for (var index = 0; index < values.Count; index++)
                    context.LineTo(new Point(area.X + index * step, area.Bottom - (values[index] - min) / range * area.Height), false, false);
                context.LineTo(new Point(area.X + (values.Count - 1) * step, area.Bottom), false, false);
            }

            var colors = StiDashboardStyleHelper.GetControlStyle(element);
            dc.DrawGeometry(new SolidColorBrush(System.Drawing.Color.FromArgb(120, colors.SelectedBackColor).ToWpfColor()), null, geometry);

            var font = StiDashboardStyleHelper.GetFont(element);
            var foreColor = StiDashboardStyleHelper.GetForeColor(element, colors.ForeColor).ToWpfColor();
            var axisRect = new RectangleD(area.X, area.Bottom, area.Width, axisHeight);
            DrawText(dc, dataTable.Rows.First()[argumentIndex]?.ToString(), font, foreColor, axisRect, StiHorAlignment.Left);
            DrawText(dc, dataTable.Rows.Last()[argumentIndex]?.ToString(), font, foreColor, axisRect, StiHorAlignment.Right);
        }
        #endregion
    }
}
