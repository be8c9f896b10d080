namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the PDF export: fonts, images, compression, the security of the document
    /// (passwords, what the user may do, the encryption), its digital signature, PDF/A, printing
    /// on opening and editable fields.
    /// </summary>
    public class StiPdfExportSettings : StiPageRangeExportSettings, IStiPdfExportSettings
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
        /// Gets or sets how the images are compressed.
        /// </summary>
        public StiPdfImageCompressionMethod ImageCompressionMethod { get; set; } = StiPdfImageCompressionMethod.Jpeg;

        /// <summary>
        /// Gets or sets the colors of the images.
        /// </summary>
        public StiImageFormat ImageFormat { get; set; } = StiImageFormat.Color;

        /// <summary>
        /// Gets or sets how the images in black and white give the shades of gray.
        /// </summary>
        public StiMonochromeDitheringType DitheringType { get; set; } = StiMonochromeDitheringType.FloydSteinberg;

        /// <summary>
        /// Gets or sets whether the fonts are embedded in the file (the glyphs that it uses).
        /// </summary>
        public bool EmbeddedFonts { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the texts are written in the standard fonts of PDF (Helvetica, Times,
        /// Courier), which are neither embedded nor named.
        /// </summary>
        public bool StandardPdfFonts { get; set; }

        /// <summary>
        /// Gets or sets whether the texts keep all their characters (else those of the Windows Latin
        /// code page only).
        /// </summary>
        public bool UseUnicode { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the streams of the file are compressed.
        /// </summary>
        public bool Compressed { get; set; } = true;

        /// <summary>
        /// Gets or sets whether rich texts are written as images (else as their text).
        /// </summary>
        public bool ExportRtfTextAsImage { get; set; }

        /// <summary>
        /// Gets or sets the password that opens the document.
        /// </summary>
        public string PasswordInputUser { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the password that gives all rights on the document.
        /// </summary>
        public string PasswordInputOwner { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets what the user may do without the owner's password.
        /// </summary>
        public StiUserAccessPrivileges UserAccessPrivileges { get; set; } = StiUserAccessPrivileges.All;

        /// <summary>
        /// Gets or sets the encryption of a document with a password or restricted rights.
        /// </summary>
        public StiPdfEncryptionKeyLength KeyLength { get; set; } = StiPdfEncryptionKeyLength.Bit40;

        /// <summary>
        /// Gets or sets whether the document is signed digitally.
        /// </summary>
        public bool UseDigitalSignature { get; set; }

        /// <summary>
        /// Gets or sets whether the certificate of the signature is chosen by the user in the
        /// certificate dialog of the system.
        /// </summary>
        public bool GetCertificateFromCryptoUI { get; set; } = true;

        /// <summary>
        /// Gets or sets the subject name of the certificate of the signature in the store.
        /// </summary>
        public string SubjectNameString { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets whether the certificate is taken from the store of the machine (else of the
        /// user).
        /// </summary>
        public bool UseLocalMachineCertificates { get; set; }

        /// <summary>
        /// Gets or sets the certificate of the signature with its private key (PKCS #12), used
        /// instead of the store.
        /// </summary>
        public byte[] CertificateData { get; set; }

        /// <summary>
        /// Gets or sets the password of CertificateData.
        /// </summary>
        public string CertificatePassword { get; set; }

        /// <summary>
        /// Gets or sets the reason of the signature.
        /// </summary>
        public string DigitalSignatureReason { get; set; }

        /// <summary>
        /// Gets or sets the place of the signature.
        /// </summary>
        public string DigitalSignatureLocation { get; set; }

        /// <summary>
        /// Gets or sets the contact information of the signer.
        /// </summary>
        public string DigitalSignatureContactInfo { get; set; }

        /// <summary>
        /// Gets or sets the creator of the document.
        /// </summary>
        public string CreatorString { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the keywords of the document.
        /// </summary>
        public string KeywordsString { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the part of PDF/A that the file follows.
        /// </summary>
        public StiPdfComplianceMode PdfComplianceMode { get; set; } = StiPdfComplianceMode.None;

        /// <summary>
        /// Gets or sets whether the file follows PDF/A (PDF/A-1 when set).
        /// </summary>
        public bool PdfACompliance
        {
            get => PdfComplianceMode != StiPdfComplianceMode.None;
            set => PdfComplianceMode = value ? StiPdfComplianceMode.A1 : StiPdfComplianceMode.None;
        }

        /// <summary>
        /// Gets or sets whether the document prints itself when it is opened.
        /// </summary>
        public StiPdfAutoPrintMode AutoPrintMode { get; set; } = StiPdfAutoPrintMode.None;

        /// <summary>
        /// Gets or sets whether the editable texts become the fields of a form.
        /// </summary>
        public StiPdfAllowEditable AllowEditable { get; set; } = StiPdfAllowEditable.No;
        #endregion

        #region Methods
        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Pdf;
        }
        #endregion
    }
}
