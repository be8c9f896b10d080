namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Describes the series point that an interaction (a click, a hover, a tooltip) refers to.
    /// </summary>
    public class StiSeriesInteractionData
    {
        #region Properties
        public IStiArea Area { get; set; }

        public IStiSeries Series { get; set; }

        /// <summary>
        /// The index of the point in the series' values.
        /// </summary>
        public int PointIndex { get; set; }

        public object Argument { get; set; }

        public object Value { get; set; }

        public object EndValue { get; set; }

        /// <summary>The X and Y of the point (a heatmap's cell).</summary>
        public object X { get; set; }

        public object Y { get; set; }

        /// <summary>The argument before it was formatted (an array where the chart has several arguments).</summary>
        public object OriginalArgument { get; set; }
        #endregion

        public StiSeriesInteractionData(IStiArea area, IStiSeries series, int pointIndex)
        {
            this.Area = area;
            this.Series = series;
            this.PointIndex = pointIndex;
        }
    }
}
