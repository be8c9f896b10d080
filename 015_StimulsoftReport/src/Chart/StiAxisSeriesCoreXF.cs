using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the cores of the series drawn in an area with axes: they tell the area the range of their values
    /// and draw themselves at the places its core gives the arguments and values.
    /// </summary>
    public abstract class StiAxisSeriesCoreXF : StiSeriesCoreXF
    {
        #region Properties
        /// <summary>
        /// Whether the arguments of the series are numbers placed along the axis (scatter), not categories.
        /// </summary>
        public virtual bool IsNumericArguments => false;
        #endregion

        #region Methods
        /// <summary>
        /// Widens min and max to hold the values that the series of the array draw.
        /// </summary>
        public virtual void GetValueRange(IStiSeries[] seriesArray, ref double min, ref double max)
        {
            foreach (StiSeries series in seriesArray)
            {
                foreach (var value in series.Values.Where(v => v != null))
                {
                    min = Math.Min(min, value.Value);
                    max = Math.Max(max, value.Value);
                }
                if (series is IStiRangeSeries range && range.ValuesEnd != null)
                {
                    foreach (var value in range.ValuesEnd.Where(v => v != null))
                    {
                        min = Math.Min(min, value.Value);
                        max = Math.Max(max, value.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the label of a value at the element's rectangle (the series' own labels or the chart's).
        /// </summary>
        protected void RenderLabel(StiContext context, StiAreaGeom geom, StiSeries series, int index, double value, RectangleF elementRect)
        {
            var labels = GetLabels(series);
            if (labels == null || !labels.Visible) return;

            var argument = index < series.Arguments.Length ? series.Arguments[index] : null;
            var text = labels.Core.GetLabelText(series, value, argument);
            var font = new StiFontGeom(labels.Font);
            var size = context.MeasureString(text, font);
            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            var point = labels.GetLabelPoint(elementRect, size, core.IsHorizontal, value < 0);
            if (point == null) return;

            var rect = new RectangleF(point.Value.X - size.Width / 2, point.Value.Y - size.Height / 2, size.Width, size.Height);
            geom.CreateChildGeoms();
            geom.ChildGeoms.Add(new StiSeriesLabelsGeom(labels, text, rect, labels.Core.GetLabelColor(series, index)));
        }

        public static StiSeriesLabels GetLabels(StiSeries series)
        {
            var labels = series.ShowSeriesLabels == StiShowSeriesLabels.FromSeries ? series.SeriesLabels : series.Chart?.SeriesLabels;
            return labels as StiSeriesLabels;
        }
        #endregion

        public StiAxisSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
