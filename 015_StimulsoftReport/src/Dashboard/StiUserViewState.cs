namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A view state that the user saved for an element; the element switches to it by its Key.
    /// </summary>
    public class StiUserViewState
    {
        #region Properties
        public string Key { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The kind of the series the chart showed in this view state (the viewers' view state buttons show its icon).
        /// </summary>
        public StiChartSeriesType SeriesType { get; set; }

        /// <summary>
        /// The element's settings of this view state, packed (the element writes and reads it when it switches).
        /// </summary>
        public string State { get; set; }
        #endregion
    }
}
