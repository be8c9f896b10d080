namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the chart style interface.
    /// </summary>
    public interface IStiApplyStyle
    {
        #region Methods
        /// <summary>
        /// Same name as Stimulsoft.Report.IStiApplyStyle, but takes a chart style argument.
        /// </summary>
        void ApplyStyle(IStiChartStyle style);
        #endregion
    }
}
