using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The colors of a custom chart style: those of its report chart style, else those of the first style.
    /// </summary>
    public class StiCustomStyleCoreXF : StiStyleCoreXF01
    {
        #region Properties
        public string ReportStyleName { get; set; }

        private Stimulsoft.Report.StiChartStyle reportChartStyle;
        /// <summary>
        /// The report's chart style whose colors this style takes.
        /// </summary>
        public Stimulsoft.Report.StiChartStyle ReportChartStyle
        {
            get
            {
                return reportChartStyle;
            }
            set
            {
                reportChartStyle = value;
                if (value != null)
                    ReportStyleName = value.Name;
            }
        }

        private Stimulsoft.Report.StiChartStyle Report => reportChartStyle;

        public override string LocalizedName => string.IsNullOrEmpty(ReportStyleName) ? base.LocalizedName : ReportStyleName;

        public override StiChartStyleId StyleId => StiChartStyleId.StiStyle01;

        public override Color[] StyleColors => Report?.StyleColors != null && Report.StyleColors.Length > 0 ? Report.StyleColors : base.StyleColors;

        public override Color BasicStyleColor => Report?.BasicStyleColor ?? base.BasicStyleColor;

        public override StiBrush ChartBrush => Report?.Brush ?? base.ChartBrush;

        public override StiBrush ChartAreaBrush => Report?.ChartAreaBrush ?? base.ChartAreaBrush;

        public override Color ChartAreaBorderColor => Report?.ChartAreaBorderColor ?? base.ChartAreaBorderColor;

        public override Color SeriesLabelsColor => Report?.SeriesLabelsColor ?? base.SeriesLabelsColor;

        public override StiBrush SeriesLabelsBrush => Report?.SeriesLabelsBrush ?? base.SeriesLabelsBrush;

        public override Color SeriesLabelsBorderColor => Report?.SeriesLabelsBorderColor ?? base.SeriesLabelsBorderColor;

        public override Color SeriesBorderColor => Report?.SeriesBorderColor ?? base.SeriesBorderColor;

        public override Color AxisLineColor => Report?.AxisLineColor ?? base.AxisLineColor;

        public override Color AxisLabelsColor => Report?.AxisLabelsColor ?? base.AxisLabelsColor;

        public override Color AxisTitleColor => Report?.AxisTitleColor ?? base.AxisTitleColor;

        public override Color GridLinesColor => Report?.GridLinesColor ?? base.GridLinesColor;

        public override StiBrush InterlacingBrush => Report?.InterlacingBrush ?? base.InterlacingBrush;

        public override StiBrush LegendBrush => Report?.LegendBrush ?? base.LegendBrush;

        public override Color LegendLabelsColor => Report?.LegendLabelsColor ?? base.LegendLabelsColor;

        public override Color LegendBorderColor => Report?.LegendBorderColor ?? base.LegendBorderColor;

        public override Color TitleColor => Report?.TitleColor ?? base.TitleColor;
        #endregion
    }
}
