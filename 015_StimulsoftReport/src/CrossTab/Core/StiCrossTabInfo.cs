namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// Holds what the cross-tab keeps while it is laid out: the grid of its cells (Cross).
    /// </summary>
    public class StiCrossTabInfo
    {
        /// <summary>
        /// Gets or sets the grid of the cells of the cross-tab, which StiCrossTabHelper.BuildCross makes.
        /// </summary>
        public StiCross Cross { get; set; }
    }
}
