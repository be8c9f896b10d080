using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the heatmap series: the plot a grid, a row a series and a column an argument; each cell in the
    /// color of its series, deeper the greater its value against the greatest of all.
    /// </summary>
    public class StiHeatmapSeriesCoreXF : StiAxisSeriesCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", "Heatmap");

        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            ((StiHeatmapSeries)Series).Color = color;
        }

        public override object GetSeriesBrush()
        {
            return ((StiHeatmapSeries)Series).Color;
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            var max = seriesArray.SelectMany(s => ((StiSeries)s).Values).Where(v => v != null).Select(v => Math.Abs(v.Value)).DefaultIfEmpty(0).Max();
            var rowHeight = rect.Height / seriesArray.Length;

            for (var row = 0; row < seriesArray.Length; row++)
            {
                var series = (StiHeatmapSeries)seriesArray[row];
                for (var index = 0; index < series.Values.Length; index++)
                {
                    if (series.Values[index] == null) continue;
                    var value = series.Values[index].Value;
                    var x = core.GetArgumentCoord(core.GetArgumentIndex(series, index)) - core.ArgumentSize / 2;
                    var share = max == 0 ? 0 : Math.Abs(value) / max;
                    var color = Color.FromArgb((int)(40 + share * 215), series.Color);
                    var cell = new RectangleF(x, rect.Y + row * rowHeight, core.ArgumentSize, rowHeight);
                    geom.ChildGeoms.Add(new StiHeatmapSeriesElementGeom(geom, value, index, series, cell, new StiSolidBrush(color)));
                    RenderLabel(context, geom, series, index, value, cell);
                }
            }
        }

        /// <summary>
        /// The colors of the cells from the least to the greatest value: the series' color faint, then full.
        /// </summary>
        public Color[] GetHeatmapColors()
        {
            var color = ((StiHeatmapSeries)Series).Color;
            return new[] { Color.FromArgb(40, color), color };
        }

        /// <summary>
        /// The values of all heatmap series of the chart (of this series where it is in no chart), empty ones left out.
        /// </summary>
        public double[] GetAllValues()
        {
            var chart = ((StiSeries)Series).Chart;
            var seriesList = chart != null ? chart.Series.Cast<StiSeries>().OfType<StiHeatmapSeries>() : new[] { (StiHeatmapSeries)Series };

            return seriesList.SelectMany(s => s.Values).Where(v => v != null).Select(v => v.Value).ToArray();
        }

        public StiHeatmapSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
