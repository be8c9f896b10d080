using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the PDF export (written from its callers, the PDF setup window and the scheduler's
    /// export settings window): the images (resolution and its mode, quality, compression, colour format and
    /// dithering), the fonts, the compliance mode, editable fields, the document security (passwords, access
    /// privileges, key length) and the digital signature (the certificate by its subject name or thumbprint,
    /// or chosen in the system's certificate window).
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiPdfExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private TextBlockInfo labelImageResolutionMode = new TextBlockInfo();
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        private TextBlockInfo labelImageCompressionMethod = new TextBlockInfo();
        private TextBlockInfo labelImageFormat = new TextBlockInfo();
        private TextBlockInfo labelMonochromeDitheringType = new TextBlockInfo();
        private TextBlockInfo labelPdfComplianceMode = new TextBlockInfo();
        private TextBlockInfo labelAllowEditable = new TextBlockInfo();
        private TextBlockInfo labelUserPassword = new TextBlockInfo();
        private TextBlockInfo labelOwnerPassword = new TextBlockInfo();
        private TextBlockInfo labelEncryptionKeyLength = new TextBlockInfo();
        private TextBlockInfo labelDigitalSignature = new TextBlockInfo();
        private TextBlockInfo labelCertificateThumbprint = new TextBlockInfo();
        internal StiComboBox comboBoxImageResolutionMode;
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        internal StiComboBox comboBoxImageCompressionMethod;
        internal StiComboBox comboBoxImageFormat;
        internal StiComboBox comboBoxMonochromeDitheringType;
        internal StiComboBox comboBoxPdfComplianceMode;
        internal StiComboBox comboBoxAllowEditable;
        internal StiComboBox comboBoxEncryptionKeyLength;
        internal CheckBoxInfo checkBoxEmbeddedFonts;
        internal CheckBoxInfo checkBoxExportRtfTextAsImage;
        internal CheckBoxInfo checkBoxUniversalAccessibility;
        internal CheckBoxInfo checkBoxAllowPrintDocument;
        internal CheckBoxInfo checkBoxAllowModifyContents;
        internal CheckBoxInfo checkBoxAllowCopyTextAndGraphics;
        internal CheckBoxInfo checkBoxAllowAddOrModifyTextAnnotations;
        internal PasswordBox textBoxUserPassword;
        internal PasswordBox textBoxOwnerPassword;
        internal CheckBoxInfo checkBoxDigitalSignature;
        internal CheckBoxInfo checkBoxGetCertificateFromCryptoUI;
        internal StiTextBox textBoxDigitalSignature;
        internal StiTextBox textBoxCertificateThumbprint;
        #endregion

        #region Properties
        public float Resolution
        {
            get => GetResolution(comboBoxImageResolution);
            set => SetResolution(comboBoxImageResolution, value);
        }

        /// <summary>
        /// Exactly, no more than, or auto, in the list's order.
        /// </summary>
        public StiImageResolutionMode ImageResolutionMode
        {
            get => comboBoxImageResolutionMode.SelectedIndex == 1 ? StiImageResolutionMode.NoMoreThan :
                comboBoxImageResolutionMode.SelectedIndex == 2 ? StiImageResolutionMode.Auto : StiImageResolutionMode.Exactly;
            set => comboBoxImageResolutionMode.SelectedIndex = value == StiImageResolutionMode.NoMoreThan ? 1 : value == StiImageResolutionMode.Auto ? 2 : 0;
        }

        public float ImageQuality
        {
            get => GetQuality(comboBoxImageQuality);
            set => SetQuality(comboBoxImageQuality, value);
        }

        public StiPdfImageCompressionMethod ImageCompressionMethod
        {
            get => comboBoxImageCompressionMethod.SelectedIndex == 1 ? StiPdfImageCompressionMethod.Flate : StiPdfImageCompressionMethod.Jpeg;
            set => comboBoxImageCompressionMethod.SelectedIndex = value == StiPdfImageCompressionMethod.Flate ? 1 : 0;
        }

        public StiImageFormat ImageFormat
        {
            get => comboBoxImageFormat.SelectedIndex == 1 ? StiImageFormat.Grayscale :
                comboBoxImageFormat.SelectedIndex == 2 ? StiImageFormat.Monochrome : StiImageFormat.Color;
            set => comboBoxImageFormat.SelectedIndex = value == StiImageFormat.Grayscale ? 1 : value == StiImageFormat.Monochrome ? 2 : 0;
        }

        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get => comboBoxMonochromeDitheringType.SelectedIndex == 0 ? StiMonochromeDitheringType.None :
                comboBoxMonochromeDitheringType.SelectedIndex == 2 ? StiMonochromeDitheringType.Ordered : StiMonochromeDitheringType.FloydSteinberg;
            set => comboBoxMonochromeDitheringType.SelectedIndex = value == StiMonochromeDitheringType.None ? 0 : value == StiMonochromeDitheringType.Ordered ? 2 : 1;
        }

        public bool EmbeddedFonts
        {
            get => checkBoxEmbeddedFonts.IsChecked == true;
            set => checkBoxEmbeddedFonts.IsChecked = value;
        }

        /// <summary>
        /// The fonts must be embedded in a PDF/A document: the check box is off while a compliance mode is chosen.
        /// </summary>
        public bool EmbeddedFontsEnabled => checkBoxEmbeddedFonts.IsEnabled;

        public bool ExportRtfTextAsImage
        {
            get => checkBoxExportRtfTextAsImage.IsChecked == true;
            set => checkBoxExportRtfTextAsImage.IsChecked = value;
        }

        public bool UniversalAccessibility
        {
            get => checkBoxUniversalAccessibility.IsChecked == true;
            set => checkBoxUniversalAccessibility.IsChecked = value;
        }

        public StiPdfComplianceMode PdfComplianceMode
        {
            get => comboBoxPdfComplianceMode.SelectedIndex <= 0 ? StiPdfComplianceMode.None : (StiPdfComplianceMode)comboBoxPdfComplianceMode.SelectedIndex;
            set => comboBoxPdfComplianceMode.SelectedIndex = (int)value;
        }

        public bool PdfACompliance => PdfComplianceMode != StiPdfComplianceMode.None;

        public StiPdfAllowEditable AllowEditable
        {
            get => comboBoxAllowEditable.SelectedIndex == 1 ? StiPdfAllowEditable.Yes : StiPdfAllowEditable.No;
            set => comboBoxAllowEditable.SelectedIndex = value == StiPdfAllowEditable.Yes ? 1 : 0;
        }

        public string UserPassword => textBoxUserPassword.Password;

        public string OwnerPassword => textBoxOwnerPassword.Password;

        public StiUserAccessPrivileges UserAccessPrivileges
        {
            get
            {
                var privileges = StiUserAccessPrivileges.None;
                if (checkBoxAllowPrintDocument.IsChecked == true) privileges |= StiUserAccessPrivileges.PrintDocument;
                if (checkBoxAllowModifyContents.IsChecked == true) privileges |= StiUserAccessPrivileges.ModifyContents;
                if (checkBoxAllowCopyTextAndGraphics.IsChecked == true) privileges |= StiUserAccessPrivileges.CopyTextAndGraphics;
                if (checkBoxAllowAddOrModifyTextAnnotations.IsChecked == true) privileges |= StiUserAccessPrivileges.AddOrModifyTextAnnotations;
                return privileges;
            }
            set
            {
                checkBoxAllowPrintDocument.IsChecked = (value & StiUserAccessPrivileges.PrintDocument) != 0;
                checkBoxAllowModifyContents.IsChecked = (value & StiUserAccessPrivileges.ModifyContents) != 0;
                checkBoxAllowCopyTextAndGraphics.IsChecked = (value & StiUserAccessPrivileges.CopyTextAndGraphics) != 0;
                checkBoxAllowAddOrModifyTextAnnotations.IsChecked = (value & StiUserAccessPrivileges.AddOrModifyTextAnnotations) != 0;
            }
        }

        /// <summary>
        /// 40 bit, 128 bit, 128 bit (r4), 256 bit (r5), 256 bit (r6), in the list's order.
        /// </summary>
        public StiPdfEncryptionKeyLength EncryptionKeyLength
        {
            get => comboBoxEncryptionKeyLength.SelectedIndex < 0 ? StiPdfEncryptionKeyLength.Bit40 : (StiPdfEncryptionKeyLength)(comboBoxEncryptionKeyLength.SelectedIndex + 1);
            set => comboBoxEncryptionKeyLength.SelectedIndex = (int)value - 1;
        }

        public bool UseDigitalSignature
        {
            get => checkBoxDigitalSignature.IsChecked == true;
            set => checkBoxDigitalSignature.IsChecked = value;
        }

        public bool GetCertificateFromCryptoUI
        {
            get => checkBoxGetCertificateFromCryptoUI.IsChecked == true;
            set => checkBoxGetCertificateFromCryptoUI.IsChecked = value;
        }

        public string SubjectNameString
        {
            get => textBoxDigitalSignature.Text;
            set => textBoxDigitalSignature.Text = value ?? string.Empty;
        }

        public string CertificateThumbprint
        {
            get => textBoxCertificateThumbprint.Text;
            set => textBoxCertificateThumbprint.Text = value ?? string.Empty;
        }
        #endregion

        #region Methods
        private void CheckState()
        {
            comboBoxImageQuality.IsEnabled = ImageCompressionMethod == StiPdfImageCompressionMethod.Jpeg;
            comboBoxMonochromeDitheringType.IsEnabled = ImageFormat == StiImageFormat.Monochrome;
            checkBoxEmbeddedFonts.IsEnabled = !PdfACompliance;
            if (PdfACompliance)
                checkBoxEmbeddedFonts.IsChecked = true;

            var useSignature = UseDigitalSignature;
            checkBoxGetCertificateFromCryptoUI.IsEnabled = useSignature;
            textBoxDigitalSignature.IsEnabled = useSignature;
            textBoxCertificateThumbprint.IsEnabled = useSignature;
        }

        protected override void LocalizeSettings()
        {
            labelImageResolutionMode.Text = Loc.GetCleaned("Export", "ImageResolutionMode");
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            labelImageCompressionMethod.Text = Loc.GetCleaned("Export", "ImageCompressionMethod");
            labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat");
            labelMonochromeDitheringType.Text = Loc.GetCleaned("Export", "MonochromeDitheringType");
            labelPdfComplianceMode.Text = Loc.GetCleaned("Export", "PdfComplianceMode");
            labelAllowEditable.Text = Loc.GetCleaned("Export", "AllowEditable");
            labelUserPassword.Text = Loc.GetCleaned("Export", "UserPassword");
            labelOwnerPassword.Text = Loc.GetCleaned("Export", "OwnerPassword");
            labelEncryptionKeyLength.Text = Loc.GetCleaned("Export", "EncryptionKeyLength");
            labelDigitalSignature.Text = Loc.GetCleaned("Export", "DigitalSignature");
            labelCertificateThumbprint.Text = Loc.GetCleaned("Export", "CertificateThumbprint");

            checkBoxEmbeddedFonts.Content = StiLocalization.Get("Export", "EmbeddedFonts").Replace("&", "_");
            checkBoxExportRtfTextAsImage.Content = StiLocalization.Get("Export", "ExportRtfTextAsImage").Replace("&", "_");
            checkBoxUniversalAccessibility.Content = StiLocalization.Get("Export", "UniversalAccessibility").Replace("&", "_");
            checkBoxAllowPrintDocument.Content = StiLocalization.Get("Export", "AllowPrintDocument").Replace("&", "_");
            checkBoxAllowModifyContents.Content = StiLocalization.Get("Export", "AllowModifyContents").Replace("&", "_");
            checkBoxAllowCopyTextAndGraphics.Content = StiLocalization.Get("Export", "AllowCopyTextAndGraphics").Replace("&", "_");
            checkBoxAllowAddOrModifyTextAnnotations.Content = StiLocalization.Get("Export", "AllowAddOrModifyTextAnnotations").Replace("&", "_");
            checkBoxDigitalSignature.Content = StiLocalization.Get("Export", "UseDigitalSignature").Replace("&", "_");
            checkBoxGetCertificateFromCryptoUI.Content = StiLocalization.Get("Export", "GetCertificateFromCryptoUI").Replace("&", "_");

            Relist(comboBoxImageResolutionMode, StiLocalization.Get("Export", "Exactly"), StiLocalization.Get("Export", "NoMoreThan"), StiLocalization.Get("Export", "Auto"));
            Relist(comboBoxImageFormat, StiLocalization.Get("Export", "ImageColor"), StiLocalization.Get("Export", "ImageGrayscale"), StiLocalization.Get("Export", "ImageMonochrome"));
            Relist(comboBoxMonochromeDitheringType, StiLocalization.Get("Export", "None"), "Floyd-Steinberg", StiLocalization.Get("Export", "Ordered"));
            Relist(comboBoxPdfComplianceMode, StiLocalization.Get("Export", "None"), "PDF/A-1b", "PDF/A-2a", "PDF/A-3a");
            Relist(comboBoxAllowEditable, StiLocalization.Get("Buttons", "No").Replace("&", ""), StiLocalization.Get("Buttons", "Yes").Replace("&", ""));
        }

        private static void Relist(StiComboBox comboBox, params string[] items)
        {
            var index = comboBox.SelectedIndex;
            comboBox.Items.Clear();
            foreach (var item in items)
                comboBox.Items.Add(item);
            comboBox.SelectedIndex = index;
        }

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Pdf;
        }

        public override StiExportService GetExportService()
        {
            return new StiPdfExportService();
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiPdfExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var pdfSettings = settings as StiPdfExportSettings;
            if (pdfSettings == null) return;

            PagesRange = pdfSettings.PageRange;
            Resolution = pdfSettings.ImageResolution;
            ImageQuality = pdfSettings.ImageQuality;
            ImageCompressionMethod = pdfSettings.ImageCompressionMethod;
            ImageFormat = pdfSettings.ImageFormat;
            MonochromeDitheringType = pdfSettings.DitheringType;
            EmbeddedFonts = pdfSettings.EmbeddedFonts;
            ExportRtfTextAsImage = pdfSettings.ExportRtfTextAsImage;
            PdfComplianceMode = pdfSettings.PdfComplianceMode;
            AllowEditable = pdfSettings.AllowEditable;
            textBoxUserPassword.Password = pdfSettings.PasswordInputUser ?? string.Empty;
            textBoxOwnerPassword.Password = pdfSettings.PasswordInputOwner ?? string.Empty;
            UserAccessPrivileges = pdfSettings.UserAccessPrivileges;
            EncryptionKeyLength = pdfSettings.KeyLength;
            UseDigitalSignature = pdfSettings.UseDigitalSignature;
            GetCertificateFromCryptoUI = pdfSettings.GetCertificateFromCryptoUI;
            SubjectNameString = pdfSettings.SubjectNameString;
            CheckState();
        }

        public override StiExportSettings GetExportSettings()
        {
            return new StiPdfExportSettings
            {
                PageRange = PagesRange,
                ImageResolution = Resolution,
                ImageQuality = ImageQuality,
                ImageCompressionMethod = ImageCompressionMethod,
                ImageFormat = ImageFormat,
                DitheringType = MonochromeDitheringType,
                EmbeddedFonts = EmbeddedFonts,
                ExportRtfTextAsImage = ExportRtfTextAsImage,
                PdfComplianceMode = PdfComplianceMode,
                AllowEditable = AllowEditable,
                PasswordInputUser = UserPassword,
                PasswordInputOwner = OwnerPassword,
                UserAccessPrivileges = UserAccessPrivileges,
                KeyLength = EncryptionKeyLength,
                UseDigitalSignature = UseDigitalSignature,
                GetCertificateFromCryptoUI = GetCertificateFromCryptoUI,
                SubjectNameString = SubjectNameString
            };
        }
        #endregion

        public StiPdfExportSetupControl()
        {
            comboBoxImageResolutionMode = Store("ImageResolutionMode", AddRow(labelImageResolutionMode, CreateComboBox()));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageCompressionMethod = Store("ImageCompressionMethod", AddRow(labelImageCompressionMethod, CreateComboBox("JPEG", "Flate")));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            comboBoxImageFormat = Store("ImageFormat", AddRow(labelImageFormat, CreateComboBox()));
            comboBoxMonochromeDitheringType = Store("DitheringType", AddRow(labelMonochromeDitheringType, CreateComboBox()));
            comboBoxPdfComplianceMode = Store("PdfComplianceMode", AddRow(labelPdfComplianceMode, CreateComboBox()));
            checkBoxEmbeddedFonts = Store("EmbeddedFonts", AddRow(null, new CheckBoxInfo()));
            checkBoxExportRtfTextAsImage = Store("ExportRtfTextAsImage", AddRow(null, new CheckBoxInfo()));
            checkBoxUniversalAccessibility = Store("UniversalAccessibility", AddRow(null, new CheckBoxInfo()));
            comboBoxAllowEditable = Store("AllowEditable", AddRow(labelAllowEditable, CreateComboBox()));
            textBoxUserPassword = AddRow(labelUserPassword, new PasswordBox());
            textBoxOwnerPassword = AddRow(labelOwnerPassword, new PasswordBox());
            checkBoxAllowPrintDocument = Store("AllowPrintDocument", AddRow(null, new CheckBoxInfo()));
            checkBoxAllowModifyContents = Store("AllowModifyContents", AddRow(null, new CheckBoxInfo()));
            checkBoxAllowCopyTextAndGraphics = Store("AllowCopyTextAndGraphics", AddRow(null, new CheckBoxInfo()));
            checkBoxAllowAddOrModifyTextAnnotations = Store("AllowAddOrModifyTextAnnotations", AddRow(null, new CheckBoxInfo()));
            comboBoxEncryptionKeyLength = Store("EncryptionKeyLength", AddRow(labelEncryptionKeyLength, CreateComboBox("40 bit RC4", "128 bit RC4", "128 bit AES", "256 bit AES (r5)", "256 bit AES (r6)")));
            checkBoxDigitalSignature = Store("UseDigitalSignature", AddRow(null, new CheckBoxInfo()));
            checkBoxGetCertificateFromCryptoUI = Store("GetCertificateFromCryptoUI", AddRow(null, new CheckBoxInfo()));
            textBoxDigitalSignature = Store("SubjectNameString", AddRow(labelDigitalSignature, new StiTextBox()));
            textBoxCertificateThumbprint = Store("CertificateThumbprint", AddRow(labelCertificateThumbprint, new StiTextBox()));
            Init();

            comboBoxImageCompressionMethod.SelectionChanged += (sender, e) => CheckState();
            comboBoxImageFormat.SelectionChanged += (sender, e) => CheckState();
            comboBoxPdfComplianceMode.SelectionChanged += (sender, e) => CheckState();
            checkBoxDigitalSignature.Click += (sender, e) => CheckState();
        }
    }
}
