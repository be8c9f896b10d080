/*
 * Collects PDF export options from a dialog and hands them to the caller through read-only
 * properties, each computed from the current state of a control when it is read. Some options come
 * from the nested documentSecurity, digitalSignature and pagesRange controls. Check-changed
 * handlers keep the font options consistent with each other and with PDF/A compliance. OK checks
 * the digital signature input before setting DialogResult. WindowClosed writes the chosen options
 * to StiSettings under this.Name and saves them.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.SL;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiPdfExportSetupWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Cleaned in thisUnloaded when the window unloads.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        /// <summary>
        /// Rebuilt from the pagesRange control on every read, so it reflects the range as currently
        /// entered.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get 
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            set
            {
                this.pagesRange.CurrentPage = value;
            }
            get
            {
                return this.pagesRange.CurrentPage;
            }
        }

        /// <summary>
        /// One combo index holds both the compression method and the image format. Index 1 gives
        /// Flate. Every other index, including 0, the monochrome entries 2 to 4 and -1 when nothing
        /// is selected, gives Jpeg.
        /// </summary>
        public StiPdfImageCompressionMethod ImageCompressionMethod
        {
            get
            {
                if (comboBoxImageCompressionMethod.SelectedIndex == 1)
                    return StiPdfImageCompressionMethod.Flate;

                return StiPdfImageCompressionMethod.Jpeg;
            }
        }

        /// <summary>
        /// Indexes 0 and 1 (and -1) give Color; any index of 2 or more gives Monochrome.
        /// </summary>
        public StiImageFormat ImageFormat
        {
            get
            {
                if (comboBoxImageCompressionMethod.SelectedIndex <= 1) return StiImageFormat.Color;
                return StiImageFormat.Monochrome;
            }
        }

        /// <summary>
        /// Index 2 gives FloydSteinberg, 3 gives SimpleBinarization and 4 gives Ordered. Every
        /// other index, including the color entries 0 and 1, also falls back to FloydSteinberg.
        /// </summary>
        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                if (comboBoxImageCompressionMethod.SelectedIndex == 2) return StiMonochromeDitheringType.FloydSteinberg;
                if (comboBoxImageCompressionMethod.SelectedIndex == 3) return StiMonochromeDitheringType.SimpleBinarization;
                if (comboBoxImageCompressionMethod.SelectedIndex == 4) return StiMonochromeDitheringType.Ordered;

                return StiMonochromeDitheringType.FloydSteinberg;
            }
        }

        public float ImageQuality
        {
            get
            {
                int itogQualiyt;
                // The selected item is cast to StiComboBoxItem and its content text is parsed. For
                // example, "75" gives 75. If the text is not an integer, TryParse leaves 0, so the
                // property returns 0.
                int.TryParse(((StiComboBoxItem)comboBoxImageQuality.SelectedItem).Content.ToString(), out itogQualiyt);

                return itogQualiyt;
            }
        }

        public bool EmbeddedFonts
        {
            get
            {
                return this.checkBoxEmbeddedFonts.IsChecked;
            }
        }
        /// <summary>
        /// Becomes false while PDF/A compliance is checked, because
        /// CheckBoxPdfAComplianceCheckedChanged disables the checkbox.
        /// </summary>
        public bool EmbeddedFontsEnabled
        {
            get
            {
                return this.checkBoxEmbeddedFonts.IsEnabled;
            }
        }

        public bool Compressed
        {
            get
            {
                return this.checkBoxCompressed.IsChecked;
            }
        }

        public bool StandardPdfFonts
        {
            get
            {
                return this.checkBoxStandardPdfFonts.IsChecked;
            }
        }

        /// <summary>
        /// Starts from None and ORs in one flag for each checked permission box. With no boxes
        /// checked the result stays None; with print and copy checked it is AllowPrintDocument |
        /// AllowCopyTextAndGraphics.
        /// </summary>
        public StiUserAccessPrivileges UserAccessPrivileges
        {
            get
            {
                StiUserAccessPrivileges privileges = StiUserAccessPrivileges.None;
                if (this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked)
                {
                    privileges = privileges | StiUserAccessPrivileges.AllowCopyTextAndGraphics;
                }
                if (this.documentSecurity.checkBoxAllowModifyContents.IsChecked)
                {
                    privileges = privileges | StiUserAccessPrivileges.AllowModifyContents;
                }
                if (this.documentSecurity.checkBoxAllowPrintDocument.IsChecked)
                {
                    privileges = privileges | StiUserAccessPrivileges.AllowPrintDocument;
                }
                if (this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked)
                {
                    privileges = privileges | StiUserAccessPrivileges.AllowAddOrModifyTextAnnotations;
                }
                return privileges;
            }
        }

        /// <summary>
        /// Returned exactly as typed, with no trimming, so it may be empty.
        /// </summary>
        public string UserPassword
        {
            get
            {
                return this.documentSecurity.textBoxUserPassword.Text;
            }
        }

        /// <summary>
        /// Returned exactly as typed, with no trimming, so it may be empty.
        /// </summary>
        public string OwnerPassword
        {
            get
            {
                return this.documentSecurity.textBoxOwnerPassword.Text;
            }
        }

        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.checkBoxExportRtfTextAsImage.IsChecked;
            }
        }

        public bool UseUnicode
        {
            get
            {
                return this.checkBoxUseUnicode.IsChecked;
            }
        }

        public string SubjectNameString
        {
            get
            {
                return this.digitalSignature.textBoxSubjectNameString.Text;
            }
        }

        public bool GetCertificateFromCryptoUI
        {
            get
            {
                return this.digitalSignature.checkBoxGetCertificateFromCryptoUI.IsChecked;
            }
        }

        public bool UseDigitalSignature
        {
            get
            {
                return this.digitalSignature.checkBoxUseDigitalSignature.IsChecked;
            }
        }

        /// <summary>
        /// Index 0 gives 40-bit. Any other index, including -1, gives 128-bit.
        /// </summary>
        public StiPdfEncryptionKeyLength EncryptionKeyLength
        {
            get
            {
                if (this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex == 0) return StiPdfEncryptionKeyLength.Bit40;
                return StiPdfEncryptionKeyLength.Bit128;
            }
        }

        public bool PdfACompliance
        {
            get
            {
                return this.checkBoxPdfACompliance.IsChecked;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the window title, captions and tooltips from the Export, Buttons and HelpViewer
        /// sections of StiLocalization.
        /// </summary>
        private void Localize()
        {
            // The title joins the PDF export type name, with "..." removed, and the export title,
            // with "&" replaced by "_", using " - " between them.
            this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypePdfFile").Replace("...", ""), 
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");

            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution");
            this.labelImageCompressionMethod.Text = StiLocalization.Get("Export", "ImageCompressionMethod");

            this.checkBoxCompressed.Content = StiLocalization.Get("Export", "Compressed");
            this.checkBoxEmbeddedFonts.Content = StiLocalization.Get("Export", "EmbeddedFonts");
            this.checkBoxStandardPdfFonts.Content = StiLocalization.Get("Export", "StandardPDFFonts");

            this.btDocumentSecurity.Content = StiLocalization.Get("Export", "DocumentSecurity");

            this.documentSecurity.labelUserPassword.Text = StiLocalization.Get("Export", "labelUserPassword");
            this.documentSecurity.labelOwnerPassword.Text = StiLocalization.Get("Export", "labelOwnerPassword");
            this.documentSecurity.labelEncryptionKeyLength.Text = StiLocalization.Get("Export", "labelEncryptionKeyLength");
            this.documentSecurity.checkBoxAllowCopyTextAndGraphics.Content = StiLocalization.Get("Export", "AllowCopyTextAndGraphics");
            this.documentSecurity.checkBoxAllowModifyContents.Content = StiLocalization.Get("Export", "AllowModifyContents");
            this.documentSecurity.checkBoxAllowPrintDocument.Content = StiLocalization.Get("Export", "AllowPrintDocument");
            this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.Content = StiLocalization.Get("Export", "AllowAddOrModifyTextAnnotations");

            this.checkBoxStandardPdfFonts.Content = StiLocalization.Get("Export", "StandardPDFFonts");
            this.checkBoxExportRtfTextAsImage.Content = StiLocalization.Get("Export", "ExportRtfTextAsImage");
            this.checkBoxUseUnicode.Content = StiLocalization.Get("Export", "UseUnicode");

            this.btDigitalSignature.Content = StiLocalization.Get("Export", "DigitalSignature");

            this.digitalSignature.checkBoxUseDigitalSignature.Content = StiLocalization.Get("Export", "UseDigitalSignature");
            this.digitalSignature.labelSubjectNameString.Text = StiLocalization.Get("Export", "labelSubjectNameString");
            this.digitalSignature.checkBoxGetCertificateFromCryptoUI.Content = StiLocalization.Get("Export", "GetCertificateFromCryptoUI");

            this.checkBoxPdfACompliance.Content = StiLocalization.Get("Export", "PdfACompliance");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");

            // Tooltips come from the HelpViewer section rather than the Export section used for
            // captions.
            this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.labelImageCompressionMethod.ToolTipText = StiLocalization.Get("HelpViewer", "ImageCompressionMethod");
            this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQualityPdf");
            this.checkBoxStandardPdfFonts.ToolTipText = StiLocalization.Get("HelpViewer", "StandardPdfFonts");
            this.checkBoxEmbeddedFonts.ToolTipText = StiLocalization.Get("HelpViewer", "EmbeddedFonts");
            this.checkBoxUseUnicode.ToolTipText = StiLocalization.Get("HelpViewer", "UseUnicode");
            this.checkBoxCompressed.ToolTipText = StiLocalization.Get("HelpViewer", "Compressed");
            this.checkBoxExportRtfTextAsImage.ToolTipText = StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage");

            this.checkBoxPdfACompliance.ToolTipText = StiLocalization.Get("HelpViewer", "PdfACompliance");
        }
        #endregion

        /// <summary>
        /// Releases the tooltip service when the window leaves the visual tree.
        /// </summary>
        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(@"user-manual/exports_formats_with_fixed_page_layout_pdf.htm");
        }

        /// <summary>
        /// Accepts the dialog only when the digital signature settings are usable.
        /// </summary>
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // A signature without CryptoUI selection needs a subject name. Text that is only
            // whitespace counts as empty after Trim.
            if (this.digitalSignature.checkBoxUseDigitalSignature.IsChecked &&
                    this.digitalSignature.checkBoxGetCertificateFromCryptoUI.IsChecked == false &&
                    this.digitalSignature.textBoxSubjectNameString.Text.Trim().Length == 0)
            {
                // The message is shown and the method returns without setting DialogResult, so the
                // dialog keeps the user's input.
                StiMessageBoxHelper.GetMessageBox().Show("Please fill field 'Subject Name String'!", this);
                return;
            }
            DialogResult = true;
        }

        /// <summary>
        /// Closes without setting DialogResult, unlike ButtonOkClick.
        /// </summary>
        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each value is written with StiSettings.Set under this.Name, then everything is saved
        /// once with StiSettings.Save. Passwords, the subject name, image quality, the compression
        /// method and PDF/A compliance are not among the saved keys.
        /// </summary>
        private void WindowClosed(object sender, EventArgs e)
        {
            // The expander values are stored inverted, so true means collapsed. Both expander
            // lines, and any code reading these keys, must keep the same inversion.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "StandardPdfFonts", this.checkBoxStandardPdfFonts.IsChecked);
            StiSettings.Set(this.Name, "EmbeddedFonts", this.checkBoxEmbeddedFonts.IsChecked);
            StiSettings.Set(this.Name, "UseUnicode", this.checkBoxUseUnicode.IsChecked);
            StiSettings.Set(this.Name, "Compressed", this.checkBoxCompressed.IsChecked);
            StiSettings.Set(this.Name, "PrintDocument", this.documentSecurity.checkBoxAllowPrintDocument.IsChecked);
            StiSettings.Set(this.Name, "ModifyContents", this.documentSecurity.checkBoxAllowModifyContents.IsChecked);
            StiSettings.Set(this.Name, "CopyTextAndGraphics", this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked);
            StiSettings.Set(this.Name, "AddOrModifyTextAnnotations", this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked);
            StiSettings.Set(this.Name, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked);
            // Stored as the selected item's ToString() text. It requires a selected item.
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
            // Stored as the combo index (0 for 40-bit), not as the enum value.
            StiSettings.Set(this.Name, "EncryptionKeyLength", this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex);
            StiSettings.Set(this.Name, "UseDigitalSignature", this.digitalSignature.checkBoxUseDigitalSignature.IsChecked);
            StiSettings.Set(this.Name, "GetCertificateFromCryptoUI", this.digitalSignature.checkBoxGetCertificateFromCryptoUI.IsChecked);

            StiSettings.Save();
        }

        /// <summary>
        /// Escape closes the window the same way Cancel does.
        /// </summary>
        private void ChildWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops the event from being processed further once the
                // window is closing.
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Standard PDF fonts exclude embedded fonts and Unicode. Unchecking it changes nothing
        /// else.
        /// </summary>
        private void CheckBoxStandardPdfFontsCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            if (!this.checkBoxStandardPdfFonts.IsChecked) return;

            // Clearing these two boxes raises their own handlers. Those handlers act only when a
            // box is checked, so they do not undo this.
            this.checkBoxEmbeddedFonts.IsChecked = false;
            this.checkBoxUseUnicode.IsChecked = false;
        }

        /// <summary>
        /// A checked Unicode box clears standard fonts. The null check lets the handler run while
        /// the field is still unassigned.
        /// </summary>
        private void CheckBoxUseUnicodeCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            if (this.checkBoxUseUnicode != null && this.checkBoxUseUnicode.IsChecked)
                this.checkBoxStandardPdfFonts.IsChecked = false;
        }

        /// <summary>
        /// A checked embedded fonts box clears standard fonts. It has the same null guard as the
        /// Unicode handler.
        /// </summary>
        private void CheckBoxEmbeddedFontsCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            if (this.checkBoxEmbeddedFonts != null && this.checkBoxEmbeddedFonts.IsChecked)
                this.checkBoxStandardPdfFonts.IsChecked = false;
        }

        /// <summary>
        /// Runs on both checking and unchecking. The three checkbox values are forced every time,
        /// even when PDF/A is turned off.
        /// </summary>
        private void CheckBoxPdfAComplianceCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            this.checkBoxStandardPdfFonts.IsChecked = false;
            this.checkBoxEmbeddedFonts.IsChecked = true;
            this.checkBoxUseUnicode.IsChecked = true;
            // While PDF/A is checked, the font boxes and the document security button are
            // disabled. After unchecking, they become editable again but keep embedded fonts and
            // Unicode on.
            this.checkBoxStandardPdfFonts.IsEnabled = !this.checkBoxPdfACompliance.IsChecked;
            this.checkBoxEmbeddedFonts.IsEnabled = !this.checkBoxPdfACompliance.IsChecked;
            this.checkBoxUseUnicode.IsEnabled = !this.checkBoxPdfACompliance.IsChecked;
            this.btDocumentSecurity.IsEnabled = !this.checkBoxPdfACompliance.IsChecked;
        }

        /// <summary>
        /// Image quality only applies to index 0 (Jpeg color), so the quality combo is disabled for
        /// every other entry. The null check covers selection changes raised before
        /// comboBoxImageQuality is assigned.
        /// </summary>
        private void ComboBoxImageCompressionMethodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxImageQuality != null)
            {
                this.comboBoxImageQuality.IsEnabled = this.comboBoxImageCompressionMethod.SelectedIndex == 0;
            }
        }
    }
}
