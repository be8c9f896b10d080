/*
 * Exposes the PDF export options as serializable properties. Each property forwards to one shared
 * settings object, covering page range, image handling, fonts, compression, passwords and access
 * rights, digital signing, document metadata and viewer behaviour. Enum-valued properties are
 * written by member name through Json.NET's StringEnumConverter. GetSettings returns the wrapped
 * object, so every change made here is already applied to it. A null or missing constructor
 * argument is replaced by a new settings object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiPdfExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Pdf;
        /// <summary>
        /// The page range goes through the StiPageRangeExportSettings type of the same settings
        /// object, not through a separate copy.
        /// </summary>
        public virtual StiPagesRange PageRange
        {
            get
            {
                return ((StiPageRangeExportSettings)this.settings).PageRange;
            }
            set
            {
                ((StiPageRangeExportSettings)this.settings).PageRange = value;
            }
        }
        /// <summary>
        /// The declared defaults are 0.75 for quality and 100 for resolution; (float)0.75 is the
        /// same value as 0.75f. Setters pass values through without any range check.
        /// </summary>
        [DefaultValue((float)0.75)]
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
        [DefaultValue((float)100)]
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
        /// <summary>
        /// EmbeddedFonts is declared true and StandardPdfFonts false. Each is passed to the
        /// settings as given; the set does not adjust one when the other changes.
        /// </summary>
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
        /// <summary>
        /// Compressed and ExportRtfTextAsImage simply forward their flags, with declared defaults
        /// of true and false.
        /// </summary>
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
        /// Both password strings are forwarded unchanged and declare the empty string as default.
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
        /// StringEnumConverter makes Json.NET write and read this enum by member name instead of by
        /// number. Renaming a member therefore changes the serialized form, while reordering
        /// members does not.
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
        /// Written by name like the other enums; the declared default is Bit128.
        /// </summary>
        [DefaultValue(StiPdfEncryptionKeyLength.Bit128)]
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
        /// <summary>
        /// UseUnicode declares true as default and forwards the flag unchanged.
        /// </summary>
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
        /// The signing properties from here through CertificatePassword forward to the settings
        /// object one by one. None of them reads or checks another.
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
        /// <summary>
        /// Declared default true; UseLocalMachineCertificates and SubjectNameString below are
        /// forwarded the same way.
        /// </summary>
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
        /// Declared default null. The getter and setter pass the array between caller and settings
        /// without conversion.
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
        /// Declared default null, unlike the two input passwords above, which declare the empty
        /// string.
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
        /// <summary>
        /// The creator and keywords strings declare the empty string as default.
        /// </summary>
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
        /// Serialized by name; the declared default is Jpeg.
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
        /// <summary>
        /// Serialized by name; the declared default is Color.
        /// </summary>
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
        /// <summary>
        /// Serialized by name; the declared default is FloydSteinberg.
        /// </summary>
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
        /// Declared default false; the flag goes to the settings as given.
        /// </summary>
        [DefaultValue(false)]
        public bool PdfACompliance
        {
            get
            {
                return this.settings.PdfACompliance;
            }
            set
            {
                this.settings.PdfACompliance = value;
            }
        }
        /// <summary>
        /// Serialized by name; the declared default is None.
        /// </summary>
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
        /// <summary>
        /// Serialized by name; the declared default is No.
        /// </summary>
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
        /// The three signature description strings declare null as default, while the creator and
        /// keywords strings declare the empty string.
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
        #endregion

        #region OverrideMethods
        /// <summary>
        /// Returns the wrapped instance, which already reflects every property set on this object.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiPdfExportSettings settings;
        #endregion

        #region Constructors
        public StiPdfExportSet()
            : this(new StiPdfExportSettings())
        {
        }
        public StiPdfExportSet(StiPdfExportSettings settings)
        {
            // Replacing null here keeps every property accessor free of null checks.
            if (settings == null) settings = new StiPdfExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
