/*
 * Exposes PDF export options as properties that read and write one wrapped PDF settings object, so
 * the set keeps no option values of its own. GetSettings returns that same object to the export,
 * so values set through the properties are what the export uses. The DefaultValue attributes only
 * describe defaults for serializers and designers and set nothing; the real starting values come
 * from the settings object. Enum options are written to JSON as member names through
 * StringEnumConverter. PdfACompliance is the one property that maps a value instead of passing it
 * on.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    public class StiPdfExportSet : StiExportSet
    {
        /// <summary>
        /// The one settings object every property goes through; it is assigned only in the
        /// constructor and is never null after it.
        /// </summary>
        private StiPdfExportSettings settings;

        /// <summary>
        /// Fixed to Pdf for this type, whatever the settings hold.
        /// </summary>
        public override StiExportSetIdent Ident => StiExportSetIdent.Pdf;

        /// <summary>
        /// PageRange is virtual, unlike the other options, so a derived set can change how the
        /// range is read or written.
        /// </summary>
        public virtual StiPagesRange PageRange
        {
            get
            {
                return this.settings.PageRange;
            }
            set
            {
                this.settings.PageRange = value;
            }
        }

        /// <summary>
        /// Passed through with no range check; 0.75 is only the declared default.
        /// </summary>
        [DefaultValue(0.75f)]
        public float ImageQuality
        {
            get
            {
                return this.settings.ImageQuality;
            }
            set
            {
                this.settings.ImageQuality = value;
            }
        }

        /// <summary>
        /// ImageResolution is unchecked here as well, so zero or negative values reach the settings
        /// unchanged.
        /// </summary>
        [DefaultValue(100f)]
        public float ImageResolution
        {
            get
            {
                return this.settings.ImageResolution;
            }
            set
            {
                this.settings.ImageResolution = value;
            }
        }

        [DefaultValue(true)]
        public bool EmbeddedFonts
        {
            get
            {
                return this.settings.EmbeddedFonts;
            }
            set
            {
                this.settings.EmbeddedFonts = value;
            }
        }

        /// <summary>
        /// EmbeddedFonts and StandardPdfFonts are stored separately; nothing here stops both from
        /// being true.
        /// </summary>
        [DefaultValue(false)]
        public bool StandardPdfFonts
        {
            get
            {
                return this.settings.StandardPdfFonts;
            }
            set
            {
                this.settings.StandardPdfFonts = value;
            }
        }

        [DefaultValue(true)]
        public bool Compressed
        {
            get
            {
                return this.settings.Compressed;
            }
            set
            {
                this.settings.Compressed = value;
            }
        }

        [DefaultValue(false)]
        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.settings.ExportRtfTextAsImage;
            }
            set
            {
                this.settings.ExportRtfTextAsImage = value;
            }
        }

        /// <summary>
        /// A serializer that skips default values leaves out an empty user password, because the
        /// empty string is the declared default.
        /// </summary>
        [DefaultValue("")]
        public string PasswordInputUser
        {
            get
            {
                return this.settings.PasswordInputUser;
            }
            set
            {
                this.settings.PasswordInputUser = value;
            }
        }

        /// <summary>
        /// The owner password is stored separately from the user password, and neither is checked
        /// against the other.
        /// </summary>
        [DefaultValue("")]
        public string PasswordInputOwner
        {
            get
            {
                return this.settings.PasswordInputOwner;
            }
            set
            {
                this.settings.PasswordInputOwner = value;
            }
        }

        /// <summary>
        /// Written to JSON as the enum member name, not its number.
        /// </summary>
        [DefaultValue(StiUserAccessPrivileges.All)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiUserAccessPrivileges UserAccessPrivileges
        {
            get
            {
                return this.settings.UserAccessPrivileges;
            }
            set
            {
                this.settings.UserAccessPrivileges = value;
            }
        }

        /// <summary>
        /// KeyLength is also written by name and passed through without relating it to the
        /// passwords.
        /// </summary>
        [DefaultValue(StiPdfEncryptionKeyLength.Bit40)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiPdfEncryptionKeyLength KeyLength
        {
            get
            {
                return this.settings.KeyLength;
            }
            set
            {
                this.settings.KeyLength = value;
            }
        }

        [DefaultValue(true)]
        public bool UseUnicode
        {
            get
            {
                return this.settings.UseUnicode;
            }
            set
            {
                this.settings.UseUnicode = value;
            }
        }

        /// <summary>
        /// The signature flag and the certificate options after it are separate settings; nothing
        /// here checks that a certificate source is given when this is true.
        /// </summary>
        [DefaultValue(false)]
        public bool UseDigitalSignature
        {
            get
            {
                return this.settings.UseDigitalSignature;
            }
            set
            {
                this.settings.UseDigitalSignature = value;
            }
        }

        [DefaultValue(true)]
        public bool GetCertificateFromCryptoUI
        {
            get
            {
                return this.settings.GetCertificateFromCryptoUI;
            }
            set
            {
                this.settings.GetCertificateFromCryptoUI = value;
            }
        }

        [DefaultValue("")]
        public string SubjectNameString
        {
            get
            {
                return this.settings.SubjectNameString;
            }
            set
            {
                this.settings.SubjectNameString = value;
            }
        }

        [DefaultValue(false)]
        public bool UseLocalMachineCertificates
        {
            get
            {
                return this.settings.UseLocalMachineCertificates;
            }
            set
            {
                this.settings.UseLocalMachineCertificates = value;
            }
        }

        /// <summary>
        /// Declared default null, so a serializer that skips defaults leaves the field out when no
        /// certificate bytes are set.
        /// </summary>
        [DefaultValue(null)]
        public byte[] CertificateData
        {
            get
            {
                return this.settings.CertificateData;
            }
            set
            {
                this.settings.CertificateData = value;
            }
        }

        /// <summary>
        /// The certificate password defaults to null, while the user and owner passwords default to
        /// the empty string.
        /// </summary>
        [DefaultValue(null)]
        public string CertificatePassword
        {
            get
            {
                return this.settings.CertificatePassword;
            }
            set
            {
                this.settings.CertificatePassword = value;
            }
        }

        [DefaultValue("")]
        public string CreatorString
        {
            get
            {
                return this.settings.CreatorString;
            }
            set
            {
                this.settings.CreatorString = value;
            }
        }

        [DefaultValue("")]
        public string KeywordsString
        {
            get
            {
                return this.settings.KeywordsString;
            }
            set
            {
                this.settings.KeywordsString = value;
            }
        }

        /// <summary>
        /// ImageCompressionMethod, ImageFormat and DitheringType are each passed through on their
        /// own; this class doesn't tie dithering to a monochrome format.
        /// </summary>
        [DefaultValue(StiPdfImageCompressionMethod.Jpeg)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiPdfImageCompressionMethod ImageCompressionMethod
        {
            get
            {
                return this.settings.ImageCompressionMethod;
            }
            set
            {
                this.settings.ImageCompressionMethod = value;
            }
        }

        [DefaultValue(StiImageFormat.Color)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiImageFormat ImageFormat
        {
            get
            {
                return this.settings.ImageFormat;
            }
            set
            {
                this.settings.ImageFormat = value;
            }
        }

        [DefaultValue(StiMonochromeDitheringType.FloydSteinberg)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiMonochromeDitheringType DitheringType
        {
            get
            {
                return this.settings.DitheringType;
            }
            set
            {
                this.settings.DitheringType = value;
            }
        }

        /// <summary>
        /// Reduces the settings' compliance mode to a yes or no.
        /// </summary>
        [DefaultValue(false)]
        public bool PdfACompliance
        {
            get
            {
                // True for any mode other than None, so a mode other than A1 set directly on the
                // settings also reads as true.
                return this.settings.PdfComplianceMode != StiPdfComplianceMode.None;
            }
            set
            {
                // Writing true always stores A1, so reading a different non-None mode and writing
                // it back replaces it with A1.
                this.settings.PdfComplianceMode = value ? StiPdfComplianceMode.A1 : StiPdfComplianceMode.None;
            }
        }

        [DefaultValue(StiPdfAutoPrintMode.None)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiPdfAutoPrintMode AutoPrintMode
        {
            get
            {
                return this.settings.AutoPrintMode;
            }
            set
            {
                this.settings.AutoPrintMode = value;
            }
        }

        [DefaultValue(StiPdfAllowEditable.No)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiPdfAllowEditable AllowEditable
        {
            get
            {
                return this.settings.AllowEditable;
            }
            set
            {
                this.settings.AllowEditable = value;
            }
        }

        /// <summary>
        /// The three signature text fields default to null and are passed through as given.
        /// </summary>
        [DefaultValue(null)]
        public string DigitalSignatureReason
        {
            get
            {
                return this.settings.DigitalSignatureReason;
            }
            set
            {
                this.settings.DigitalSignatureReason = value;
            }
        }

        [DefaultValue(null)]
        public string DigitalSignatureLocation
        {
            get
            {
                return this.settings.DigitalSignatureLocation;
            }
            set
            {
                this.settings.DigitalSignatureLocation = value;
            }
        }

        [DefaultValue(null)]
        public string DigitalSignatureContactInfo
        {
            get
            {
                return this.settings.DigitalSignatureContactInfo;
            }
            set
            {
                this.settings.DigitalSignatureContactInfo = value;
            }
        }

        /// <summary>
        /// Returns the wrapped object itself, the same one the properties write to.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        /// <summary>
        /// Delegates to the other constructor with new settings.
        /// </summary>
        public StiPdfExportSet()
            : this(new StiPdfExportSettings())
        {
        }

        /// <summary>
        /// A non-null argument is stored as is, so the caller and this set work on the same
        /// settings object.
        /// </summary>
        public StiPdfExportSet(StiPdfExportSettings settings)
        {
            if (settings == null)
                settings = new StiPdfExportSettings();

            this.settings = settings;
        }
    }
}
