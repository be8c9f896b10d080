namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to Word (Office Open XML, docx).
    /// </summary>
    public class StiWordExportSettings : StiPageRangeExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether the page header and footer bands become the header and footer of
        /// the document (else they stand on each page).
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
        /// Gets or sets how ImageResolution is taken.
        /// </summary>
        public StiImageResolutionMode ImageResolutionMode { get; set; } = StiImageResolutionMode.Exactly;

        /// <summary>
        /// Gets or sets whether the empty space below the last component of a page is left out.
        /// </summary>
        public bool RemoveEmptySpaceAtBottom { get; set; } = true;

        /// <summary>
        /// Gets or sets the company of the document's properties.
        /// </summary>
        public string CompanyString { get; set; }

        /// <summary>
        /// Gets or sets who last changed the document, of the document's properties.
        /// </summary>
        public string LastModifiedString { get; set; }

        /// <summary>
        /// Gets or sets whether the document is protected against editing.
        /// </summary>
        public StiWord2007RestrictEditing RestrictEditing { get; set; } = StiWord2007RestrictEditing.No;

        /// <summary>
        /// Gets or sets the password that lifts the protection.
        /// </summary>
        public string ProtectionPassword { get; set; }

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
            return StiExportFormat.Word2007;
        }
        #endregion
    }
}
