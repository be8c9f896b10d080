namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Helps the painters of charts decide how to draw a chart.
    /// </summary>
    public static class StiChartHelper
    {
        /// <summary>
        /// Returns whether the chart is being animated: its painter then leaves it to the animation,
        /// unless it prints, designs, exports or paints a thumbnail.
        /// </summary>
        public static bool IsAnimatedChart(StiChart chart)
        {
            return chart != null && chart.IsAnimation;
        }

        /// <summary>
        /// Returns whether a chart drawn with the second series can animate from the first: both are of one kind.
        /// </summary>
        public static bool GetAnimationCompatibilitySeries(StiSeries series1, StiSeries series2)
        {
            return series1 != null && series2 != null && series1.GetType() == series2.GetType();
        }
    }
}
