namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to PowerPoint (Office Open XML, pptx).
    /// </summary>
    public class StiPowerPointExportSettings : StiPageRangeExportSettings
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

        /// <summary>
        /// Gets or sets how ImageResolution is taken.
        /// </summary>
        public StiImageResolutionMode ImageResolutionMode { get; set; } = StiImageResolutionMode.Exactly;

        /// <summary>
        /// Gets or sets the password that encrypts the document.
        /// </summary>
        public string EncryptionPassword { get; set; }

        /// <summary>
        /// Gets or sets whether the fonts of the texts are embedded in the document.
        /// </summary>
        public bool EmbeddedFonts { get; set; }
        #endregion

        #region Methods
        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Ppt2007;
        }
        #endregion
    }
}
