namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to the OpenDocument spreadsheet (ods).
    /// </summary>
    public class StiOdsExportSettings : StiPageRangeExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the quality (0 to 1) of the JPEG images.
        /// </summary>
        public float ImageQuality { get; set; } = 0.75f;

        /// <summary>
        /// Gets or sets the resolution (dots an inch) of the images of the components.
        /// </summary>
        public float ImageResolution { get; set; } = 100f;
        #endregion

        #region Methods
        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Ods;
        }
        #endregion
    }
}
