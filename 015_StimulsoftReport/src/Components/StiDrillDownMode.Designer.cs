namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies the mode of a multi-page drilldown.
    /// </summary>
    public enum StiDrillDownMode
    {
        /// <summary>
        /// The pages will be rendered sequentually and then merged into a single result.
        /// The memory consumption is adding up with every page, thus large reports should be avoided.
        /// </summary>
        SinglePage = 0,

        /// <summary>
        /// The pages are rendered one at a time and merged into the final result exactly at the right moment to decrease 
        /// the memory consumption.
        /// </summary>
        MultiPage = 1
    }
}
