namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of an export that writes a range of the rendered pages.
    /// </summary>
    public abstract class StiPageRangeExportSettings : StiExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the pages to export; all pages by default.
        /// </summary>
        public StiPagesRange PageRange { get; set; } = new StiPagesRange();
        #endregion
    }
}
