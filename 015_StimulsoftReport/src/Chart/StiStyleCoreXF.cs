using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the core objects of the chart styles (the numbered StiStyleCoreXF01… classes): the colors of the
    /// series, taken in turn, and the colors and brushes of the parts of the chart.
    /// </summary>
    public abstract class StiStyleCoreXF
    {
        #region Properties
        /// <summary>
        /// Gets or sets the chart whose style this is (the chart wizards and editors set it on the sample chart they draw).
        /// </summary>
        public IStiChart Chart { get; set; }

        /// <summary>
        /// The colors given to the series (or to the values of a series when its area colors each value), in turn.
        /// </summary>
        public abstract Color[] StyleColors { get; }

        public virtual Color BasicStyleColor => Color.White;

        public virtual StiBrush ChartBrush => new StiSolidBrush(BasicStyleColor);

        public virtual StiBrush ChartAreaBrush => new StiSolidBrush(Color.White);

        public virtual Color ChartAreaBorderColor => Color.FromArgb(171, 172, 173);

        public virtual Color SeriesLabelsColor => Color.FromArgb(90, 90, 90);

        public virtual StiBrush SeriesLabelsBrush => new StiSolidBrush(Color.Transparent);

        public virtual Color SeriesLabelsBorderColor => Color.Transparent;

        public virtual Color SeriesBorderColor => Color.FromArgb(90, 90, 90);

        public virtual Color AxisLineColor => Color.FromArgb(140, 140, 140);

        public virtual Color AxisLabelsColor => Color.FromArgb(90, 90, 90);

        public virtual Color AxisTitleColor => Color.FromArgb(90, 90, 90);

        public virtual Color GridLinesColor => Color.FromArgb(100, 105, 105, 105);

        public virtual StiBrush InterlacingBrush => new StiSolidBrush(Color.FromArgb(10, 155, 155, 155));

        public virtual StiBrush LegendBrush => new StiSolidBrush(Color.FromArgb(240, 255, 255, 255));

        public virtual Color LegendLabelsColor => Color.FromArgb(90, 90, 90);

        public virtual Color LegendBorderColor => Color.FromArgb(140, 140, 140);

        public virtual Color TitleColor => Color.FromArgb(60, 60, 60);

        /// <summary>
        /// The tooltips of the chart in the viewer: white back, text of the labels' color, square corners and a line of
        /// the legend's border color.
        /// </summary>
        public virtual StiBrush ToolTipBrush => new StiSolidBrush(Color.White);

        public virtual StiBrush ToolTipTextBrush => new StiSolidBrush(LegendLabelsColor);

        public virtual StiCornerRadius ToolTipCornerRadius => new StiCornerRadius();

        public virtual StiSimpleBorder ToolTipBorder => new StiSimpleBorder(StiBorderSides.All, LegendBorderColor, 1, StiPenStyle.Solid);

        public virtual string LocalizedName => GetType().Name.Replace("StiStyleCoreXF", "Style");

        /// <summary>
        /// The style of the dashboards' elements that this chart style stands for (Custom where none does).
        /// </summary>
        public virtual Dashboard.StiElementStyleIdent StyleIdent => Dashboard.StiElementStyleIdent.Custom;

        /// <summary>
        /// Whether the dashboards offer the style to their chart elements.
        /// </summary>
        public virtual bool AllowDashboard => false;

        /// <summary>
        /// The identifier of the style: its number (StiStyleCoreXF01 is StiStyle01).
        /// </summary>
        public virtual StiChartStyleId StyleId => (StiChartStyleId)System.Enum.Parse(typeof(StiChartStyleId), GetType().Name.Replace("StiStyleCoreXF", "StiStyle"));

        #endregion

        #region Methods
        /// <summary>
        /// Returns count colors: the style's colors (or the given ones) in turn, each round a little lighter.
        /// </summary>
        public Color[] GetColors(int count, Color[] seriesColors = null)
        {
            var colors = seriesColors != null && seriesColors.Length > 0 ? seriesColors : StyleColors;
            var result = new Color[count];
            for (var index = 0; index < count; index++)
            {
                var color = colors[index % colors.Length];
                var round = index / colors.Length;
                result[index] = round == 0 ? color : StiColorUtils.Light(color, (byte)System.Math.Min(200, round * 40));
            }
            return result;
        }

        /// <summary>
        /// Returns the color at index of count colors (see GetColors).
        /// </summary>
        public Color GetColorByIndex(int index, int count, Color[] seriesColors = null)
        {
            return GetColors(System.Math.Max(count, index + 1), seriesColors)[index];
        }

        /// <summary>
        /// The brush of a column (or node) of the color.
        /// </summary>
        public virtual StiBrush GetColumnBrush(Color color)
        {
            return new StiSolidBrush(color);
        }

        /// <summary>
        /// The border of a column (or node) of the color: the color a little darker.
        /// </summary>
        public virtual Color GetColumnBorder(Color color)
        {
            return StiColorUtils.Dark(color, 50);
        }

        /// <summary>
        /// Returns the color of the series: the color of its place in the chart's series.
        /// </summary>
        public Color GetColorBySeries(IStiSeries series, Color[] seriesColors = null)
        {
            var index = series.Chart?.Series.IndexOf(series) ?? 0;
            return GetColors(System.Math.Max(0, index) + 1, seriesColors)[System.Math.Max(0, index)];
        }
        #endregion
    }
}
