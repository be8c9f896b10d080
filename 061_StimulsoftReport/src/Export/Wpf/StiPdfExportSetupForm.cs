/*
 * Collects PDF export options in a modal window around a setup control that owns all the state.
 * The constructor sets the icon and help link, loads the control's stored settings and then
 * localizes the captions; the close handler saves the settings back. The public properties forward
 * to the control, covering pages, images, fonts, passwords and privileges, compliance and signing,
 * and a caller reads them once the dialog returns. OK is refused while signing is ticked but no
 * certificate is given.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf.Export;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Help;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiPdfExportSetupForm : StiWindow
    {
        public StiPdfExportSetupForm()
        {
            this.InitializeComponent();

            // In the XAML designer the constructor returns here, before the icon, help link,
            // stored settings or localized text are touched.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiAppIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Viewer.ExportsPdf;

            // Settings are loaded before Localize runs, so the captions are set after the control
            // already holds its stored values.
            this.pdfExportSetupControl.LoadSettings();
            this.Localize();
        }

        public StiPagesRange PagesRange
        {
            get
            {
                return this.pdfExportSetupControl.PagesRange;
            }
        }

        public StiPdfAllowEditable AllowEditable
        {
            get
            {
                return this.pdfExportSetupControl.AllowEditable;
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                return this.pdfExportSetupControl.OpenAfterExport;
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.pdfExportSetupControl.CurrentPage;
            }
            set
            {
                this.pdfExportSetupControl.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.pdfExportSetupControl.OpenAfterExportVisible;
            }
            set
            {
                this.pdfExportSetupControl.OpenAfterExportVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.pdfExportSetupControl.OpenAfterExportEnabled;
            }
            set
            {
                this.pdfExportSetupControl.OpenAfterExportEnabled = value;
            }
        }

        public float Resolution
        {
            get
            {
                return this.pdfExportSetupControl.Resolution;
            }
        }

        public StiImageResolutionMode ImageResolutionMode
        {
            get
            {
                return this.pdfExportSetupControl.ImageResolutionMode;
            }
        }

        public StiPdfImageCompressionMethod ImageCompressionMethod
        {
            get
            {
                return this.pdfExportSetupControl.ImageCompressionMethod;
            }
        }

        public StiImageFormat ImageFormat
        {
            get
            {
                return this.pdfExportSetupControl.ImageFormat;
            }
        }

        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                return this.pdfExportSetupControl.MonochromeDitheringType;
            }
        }

        public float ImageQuality
        {
            get
            {
                return this.pdfExportSetupControl.ImageQuality;
            }
        }

        public bool EmbeddedFonts
        {
            get
            {
                return this.pdfExportSetupControl.EmbeddedFonts;
            }
        }

        public bool EmbeddedFontsEnabled
        {
            get
            {
                return this.pdfExportSetupControl.EmbeddedFontsEnabled;
            }
        }

        public StiUserAccessPrivileges UserAccessPrivileges
        {
            get
            {
                return this.pdfExportSetupControl.UserAccessPrivileges;
            }
        }

        public bool PdfACompliance
        {
            get
            {
                return this.pdfExportSetupControl.PdfACompliance;
            }
        }

        /// <summary>
        /// Both passwords come back exactly as the control holds them; this form neither checks nor
        /// transforms them.
        /// </summary>
        public string UserPassword
        {
            get
            {
                return this.pdfExportSetupControl.UserPassword;
            }
        }

        public string OwnerPassword
        {
            get
            {
                return this.pdfExportSetupControl.OwnerPassword;
            }
        }

        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.pdfExportSetupControl.ExportRtfTextAsImage;
            }
        }

        public string SubjectNameString
        {
            get
            {
                return this.pdfExportSetupControl.SubjectNameString;
            }
        }

        public bool GetCertificateFromCryptoUI
        {
            get
            {
                return this.pdfExportSetupControl.GetCertificateFromCryptoUI;
            }
        }

        public bool UseDigitalSignature
        {
            get
            {
                return this.pdfExportSetupControl.UseDigitalSignature;
            }
        }

        public StiPdfEncryptionKeyLength EncryptionKeyLength
        {
            get
            {
                return this.pdfExportSetupControl.EncryptionKeyLength;
            }
        }

        public StiPdfComplianceMode PdfComplianceMode
        {
            get
            {
                return this.pdfExportSetupControl.PdfComplianceMode;
            }
        }

        public bool UniversalAccessibility
        {
            get
            {
                return this.pdfExportSetupControl.UniversalAccessibility;
            }
        }

        /// <summary>
        /// Besides CurrentPage and the two open-after-export flags, this is the only option a
        /// caller can write into the control, for example to preselect a certificate before showing
        /// the dialog.
        /// </summary>
        public string CertificateThumbprint
        {
            get
            {
                return this.pdfExportSetupControl.CertificateThumbprint;
            }
            set
            {
                this.pdfExportSetupControl.CertificateThumbprint = value;
            }
        }

        #region Methods
        private void Localize()
        {
            // Same title pattern as the other export forms, using the PDF menu label: the trailing
            // "..." is removed and "&" becomes "_".
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypePdfFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Reads the control's checkbox and text box directly. A null IsChecked counts as
            // unticked through GetValueOrDefault, and whitespace-only text counts as empty. For
            // example, ticked with "   " shows the warning, while unticked with empty text goes on
            // to close the dialog.
            if (this.pdfExportSetupControl.checkBoxDigitalSignature.IsChecked.GetValueOrDefault() && string.IsNullOrWhiteSpace(this.pdfExportSetupControl.textBoxDigitalSignature.Text))
            {
                // Returning without setting DialogResult keeps the modal window open, so the user
                // can fill in the certificate and press OK again.
                StiMessageBox.Show(this, "Please specify a digital certificate!", MessageBoxImage.Warning);
                return;
            }

            // Closes a window shown with ShowDialog and makes that call return true, after which
            // the caller reads the forwarded properties.
            this.DialogResult = true;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Hands saving to the control, the counterpart of LoadSettings in the constructor. It
            // does not look at DialogResult, so it saves the same way whichever button was
            // pressed.
            this.pdfExportSetupControl.SaveSettings();
        }
        #endregion
    }
}
