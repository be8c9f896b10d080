namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to the OpenDocument text (odt).
    /// </summary>
    public class StiOdtExportSettings : StiPageRangeExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether the page header and footer bands become the header and footer of
        /// the document.
        /// </summary>
        public bool UsePageHeadersAndFooters { get; set; }

        /// <summary>
        /// Gets or sets the quality (0 to 1) of the JPEG images.
        /// </summary>
        public float ImageQuality { get; set; } = 0.75f;

        /// <summary>
        /// Gets or sets the resolution (dots an inch) of the images of the components.
        /// </summary>
        public float ImageResolution { get; set; } = 100f;

        /// <summary>
        /// Gets or sets whether the empty space below the last component of a page is left out.
        /// </summary>
        public bool RemoveEmptySpaceAtBottom { get; set; } = true;
        #endregion

        #region Methods
        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Odt;
        }
        #endregion
    }
}
