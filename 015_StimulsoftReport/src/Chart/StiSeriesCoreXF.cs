using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of a series: it holds the series it is made for and draws it. Each kind
    /// of series has its own core, which adds the element geoms of the series to the area geom.
    /// </summary>
    public abstract class StiSeriesCoreXF
    {
        #region Properties
        public IStiSeries Series { get; set; }

        /// <summary>
        /// The name of the series kind shown to the user.
        /// </summary>
        public abstract string LocalizedName { get; }

        /// <summary>
        /// The colors the chart style gives this series' values when they are colored each (null: the style's own).
        /// </summary>
        public Color[] SeriesColors { get; set; }

        /// <summary>
        /// The keys (GetHashKey) of the elements of the series that a click in the viewer selected: the geoms of each new
        /// render of the chart keep them selected.
        /// </summary>
        public HashSet<string> SelectedElements { get; } = new HashSet<string>();
        #endregion

        #region Methods
        /// <summary>
        /// Adds the geoms of the series in seriesArray to geom, laid out in rect.
        /// </summary>
        public abstract void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray);

        /// <summary>
        /// Gives the series the colors of the chart style: the color for its brush, lines and markers.
        /// </summary>
        public virtual void ApplyStyle(IStiChartStyle style, Color color)
        {
        }

        /// <summary>
        /// The brush (or color) that fills the elements of the series and its marker in the legend.
        /// </summary>
        public virtual object GetSeriesBrush()
        {
            return Color.Gray;
        }

        /// <summary>
        /// The brush of the value at index of count values: its own color of the style when the area colors each
        /// value, else the brush of the series.
        /// </summary>
        public object GetElementBrush(int index, int count)
        {
            var chart = Series.Chart as StiChart;
            if (chart?.Area == null || !chart.Area.ColorEach || chart.Style == null)
                return GetSeriesBrush();

            return chart.Style.Core.GetColumnBrush(chart.Style.Core.GetColorByIndex(index, count, SeriesColors));
        }
        #endregion

        public StiSeriesCoreXF(IStiSeries series)
        {
            this.Series = series;
        }
    }
}
