namespace Stimulsoft.Report.NetCore.Export
{
    /// <summary>
    /// The settings of the PDF export that the client sends (filled from its JSON by StiNetCoreViewer.GetExportSettings).
    /// </summary>
    public class StiPdfExportSettings : StiPageRangeExportSettings
    {
        #region Methods

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Pdf;
        }

        #endregion

        #region Properties

        public double ImageResolution { get; set; } = 100;

        public StiImageResolutionMode ImageResolutionMode { get; set; } = StiImageResolutionMode.Auto;

        public float ImageQuality { get; set; } = 0.75f;

        public StiPdfImageCompressionMethod ImageCompressionMethod { get; set; } = StiPdfImageCompressionMethod.Jpeg;

        public bool EmbeddedFonts { get; set; } = true;

        public bool ExportRtfTextAsImage { get; set; }

        public string PasswordInputUser { get; set; } = string.Empty;

        public string PasswordInputOwner { get; set; } = string.Empty;

        public StiUserAccessPrivileges UserAccessPrivileges { get; set; } = StiUserAccessPrivileges.All;

        public StiPdfEncryptionKeyLength KeyLength { get; set; } = StiPdfEncryptionKeyLength.Bit40;

        public bool UseDigitalSignature { get; set; }

        public StiPdfAllowEditable AllowEditable { get; set; } = StiPdfAllowEditable.No;

        public StiPdfComplianceMode PdfComplianceMode { get; set; } = StiPdfComplianceMode.None;

        public StiPdfAutoPrintMode AutoPrintMode { get; set; } = StiPdfAutoPrintMode.None;

        #endregion
    }
}
