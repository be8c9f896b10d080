/*
 * Builds the PDF export options panel for the Avalonia viewer. The constructor looks up the named
 * controls from XAML, fills their item lists and restores their state from the StiSettings section
 * named after the class. Public properties convert between combo box indices or check boxes and
 * the export enums, and GetExportSettings gathers them into one StiPdfExportSettings. Security
 * options live on a separate StiDocumentSecurityControl shown in a flyout, and its check boxes
 * feed both the privilege flags and the saved settings. SaveSettings writes the same keys the
 * constructor reads.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    /// <summary>
    /// Control whose properties read PDF export choices from its child controls. Most getters fall
    /// back to a fixed default when a combo box has no usable selection, so callers always get a
    /// defined value.
    /// </summary>
    public class StiPdfExportSetupControl : UserControl
    {
        /// <summary>
        /// Section key for every StiSettings read and write. It is set from GetType().Name, so a
        /// derived class keeps its own saved settings apart from this one.
        /// </summary>
        private string settingsName;
        internal StiPagesRangeControl pagesRange;
        internal global::Avalonia.Controls.Expander expanderExportSettings;
        internal global::Avalonia.Controls.StackPanel panelAllowEditable;
        internal global::Avalonia.Controls.TextBlock labelAllowEditable;
        internal global::Avalonia.Controls.Image labelAllowEditableImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxAllowEditable;
        internal global::Avalonia.Controls.StackPanel panelImageCompressionMethod;
        internal global::Avalonia.Controls.TextBlock labelImageCompressionMethod;
        internal global::Avalonia.Controls.Image labelImageCompressionMethodImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxImageCompressionMethod;
        internal global::Avalonia.Controls.TextBlock labelImageResolutionMode;
        internal global::Avalonia.Controls.ComboBox comboBoxImageResolutionMode;
        internal global::Avalonia.Controls.StackPanel panelImageResolution;
        internal global::Avalonia.Controls.TextBlock labelImageResolution;
        internal global::Avalonia.Controls.Image labelImageResolutionImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxImageResolution;
        internal global::Avalonia.Controls.TextBlock labelDpi;
        internal global::Avalonia.Controls.StackPanel panelImageQuality;
        internal global::Avalonia.Controls.TextBlock labelImageQuality;
        internal global::Avalonia.Controls.Image labelImageQualityImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxImageQuality;
        internal global::Avalonia.Controls.TextBlock labelImageQualityPercent;
        internal global::Avalonia.Controls.CheckBox checkBoxPdfACompliance;
        internal global::Avalonia.Controls.ComboBox comboBoxComplianceMode;
        internal global::Avalonia.Controls.CheckBox checkBoxEmbeddedFonts;
        internal global::Avalonia.Controls.CheckBox checkBoxExportRtfTextAsImage;
        internal global::Avalonia.Controls.CheckBox checkBoxDigitalSignature;
        internal global::Avalonia.Controls.TextBox textBoxDigitalSignature;
        internal global::Avalonia.Controls.Button buttonGetDigitalSignature;
        internal global::Avalonia.Controls.DropDownButton btDocumentSecurity;
        internal global::Avalonia.Controls.CheckBox checkBoxOpenAfterExport;
        /// <summary>
        /// Created when the field is initialized, before the constructor body runs, so the
        /// constructor can restore its check boxes before the flyout that shows it exists. The
        /// privilege, password and key-length properties all read this one instance.
        /// </summary>
        private StiDocumentSecurityControl documentSecurity = new StiDocumentSecurityControl();

        #region Properties
        /// <summary>
        /// Passes straight through to the embedded StiPagesRangeControl, which owns the parsing and
        /// display of the range.
        /// </summary>
        public StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
            set
            {
                this.pagesRange.SetPagesRange(value);
            }
        }

        public StiPdfAllowEditable AllowEditable
        {
            get
            {
                // The comparison text is built the same way Localize builds the combo box items:
                // the localized "No" with '&' removed. The two must stay in step, or "No" will
                // read as Yes.
                var value = this.comboBoxAllowEditable.SelectedItem as string;
                if (value == StiLocalization.Get("Buttons", "No").Replace("&", "")) return StiPdfAllowEditable.No;
                // Any other item, including no selection (null), counts as Yes.
                return StiPdfAllowEditable.Yes;
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                // An indeterminate (null) check state reads as false here and in the other check
                // box getters.
                return this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Delegates to the pages range control; only the range control interprets it.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }

        /// <summary>
        /// Lets the host hide the open-after-export option without removing it, for example when
        /// opening is not possible.
        /// </summary>
        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsVisible;
            }
            set
            {
                this.checkBoxOpenAfterExport.IsVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsEnabled;
            }
            set
            {
                this.checkBoxOpenAfterExport.IsEnabled = value;
            }
        }

        public float Resolution
        {
            get
            {
                // The items are boxed floats set in the constructor. When nothing is selected, the
                // getter falls back to 200.
                if (this.comboBoxImageResolution.SelectedItem is float) return (float)this.comboBoxImageResolution.SelectedItem;
                return 200;
            }
            set
            {
                // The value is truncated to int before matching. For example, 200.7 becomes 200
                // and selects index 3. A value not in the list (such as 150) leaves the current
                // selection unchanged.
                switch ((int)value)
                {
                    case 50:
                        this.comboBoxImageResolution.SelectedIndex = 0;
                        break;
                    case 75:
                        this.comboBoxImageResolution.SelectedIndex = 1;
                        break;
                    case 100:
                        this.comboBoxImageResolution.SelectedIndex = 2;
                        break;
                    case 200:
                        this.comboBoxImageResolution.SelectedIndex = 3;
                        break;
                    case 300:
                        this.comboBoxImageResolution.SelectedIndex = 4;
                        break;
                    case 400:
                        this.comboBoxImageResolution.SelectedIndex = 5;
                        break;
                    case 500:
                        this.comboBoxImageResolution.SelectedIndex = 6;
                        break;
                    case 600:
                        this.comboBoxImageResolution.SelectedIndex = 7;
                        break;
                    case 1200:
                        this.comboBoxImageResolution.SelectedIndex = 8;
                        break;
                }
            }
        }

        public StiImageResolutionMode ImageResolutionMode
        {
            get
            {
                // Indices follow the order Localize gives the items: 0 Exactly, 1 NoMoreThan, 2
                // Auto. No selection (-1) reads as Exactly.
                if (this.comboBoxImageResolutionMode.SelectedIndex == 0)
                    return StiImageResolutionMode.Exactly;
                else if (this.comboBoxImageResolutionMode.SelectedIndex == 1)
                    return StiImageResolutionMode.NoMoreThan;
                else if (this.comboBoxImageResolutionMode.SelectedIndex == 2)
                    return StiImageResolutionMode.Auto;
                return StiImageResolutionMode.Exactly;
            }
        }

        public StiPdfImageCompressionMethod ImageCompressionMethod
        {
            get
            {
                // Index 0 is the "Jpeg" item. Every other index, including -1, reads as Flate.
                if (this.comboBoxImageCompressionMethod.SelectedIndex == 0)
                    return StiPdfImageCompressionMethod.Jpeg;
                else
                    return StiPdfImageCompressionMethod.Flate;
            }
            set
            {
                this.comboBoxImageCompressionMethod.SelectedIndex = value == StiPdfImageCompressionMethod.Jpeg ? 0 : 1;
            }
        }

        public StiImageFormat ImageFormat
        {
            get
            {
                // The same combo box also encodes the color format. Indices 0 and 1 read as Color,
                // and anything above 1 reads as Monochrome.
                if (this.comboBoxImageCompressionMethod.SelectedIndex <= 1)
                    return StiImageFormat.Color;
                else
                    return StiImageFormat.Monochrome;
            }
            set
            {
                // Writes the shared compression combo box, so setting this after
                // ImageCompressionMethod or MonochromeDitheringType overwrites their selection.
                this.comboBoxImageCompressionMethod.SelectedIndex = value == StiImageFormat.Color ? 0 : 1;
            }
        }

        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                // Indices 2 to 4 map to the dithering types. Any other index reads as None.
                if (this.comboBoxImageCompressionMethod.SelectedIndex == 2)
                    return StiMonochromeDitheringType.None;
                else if (this.comboBoxImageCompressionMethod.SelectedIndex == 3)
                    return StiMonochromeDitheringType.Ordered;
                else if (this.comboBoxImageCompressionMethod.SelectedIndex == 4)
                    return StiMonochromeDitheringType.FloydSteinberg;
                return StiMonochromeDitheringType.None;
            }
            // This setter also writes the compression combo box. The last of the three setters
            // called wins.
            set
            {
                switch (value)
                {
                    case StiMonochromeDitheringType.None:
                        this.comboBoxImageCompressionMethod.SelectedIndex = 2;
                        break;
                    case StiMonochromeDitheringType.Ordered:
                        this.comboBoxImageCompressionMethod.SelectedIndex = 3;
                        break;
                    case StiMonochromeDitheringType.FloydSteinberg:
                        this.comboBoxImageCompressionMethod.SelectedIndex = 4;
                        break;
                    default:
                        this.comboBoxImageCompressionMethod.SelectedIndex = 0;
                        break;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                // Items are percentages stored as ints. For example, a selected 50 gives 50 / 100
                // = 0.5f. With no selection, the getter falls back to full quality, 1f.
                if (this.comboBoxImageQuality.SelectedItem is int)
                    return (int)this.comboBoxImageQuality.SelectedItem / 100.0f;
                return 1f;
            }
            set
            {
                // Converts the fraction back to a percent by truncation. For example, 0.75 gives
                // 75 and selects index 2. Only 25, 50, 75 and 100 select anything, so 0.8 leaves
                // the selection as it was.
                switch ((int)(value * 100))
                {
                    case 25:
                        this.comboBoxImageQuality.SelectedIndex = 0;
                        break;
                    case 50:
                        this.comboBoxImageQuality.SelectedIndex = 1;
                        break;
                    case 75:
                        this.comboBoxImageQuality.SelectedIndex = 2;
                        break;
                    case 100:
                        this.comboBoxImageQuality.SelectedIndex = 3;
                        break;
                }
            }
        }

        /// <summary>
        /// Raw check state. GetExportSettings combines it with EmbeddedFontsEnabled.
        /// </summary>
        public bool EmbeddedFonts => this.checkBoxEmbeddedFonts.IsChecked.GetValueOrDefault();

        public bool EmbeddedFontsEnabled => this.checkBoxEmbeddedFonts.IsEnabled;

        public StiUserAccessPrivileges UserAccessPrivileges
        {
            get
            {
                // Starts with no flags and ORs in one flag per checked box in the security flyout.
                // All four unchecked gives 0.
                StiUserAccessPrivileges itemStiPdfUserAccessPermissions = 0;
                if (this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked.GetValueOrDefault())
                    itemStiPdfUserAccessPermissions |= StiUserAccessPrivileges.CopyTextAndGraphics;

                if (this.documentSecurity.checkBoxAllowModifyContents.IsChecked.GetValueOrDefault())
                    itemStiPdfUserAccessPermissions |= StiUserAccessPrivileges.ModifyContents;

                if (this.documentSecurity.checkBoxAllowPrintDocument.IsChecked.GetValueOrDefault())
                    itemStiPdfUserAccessPermissions |= StiUserAccessPrivileges.PrintDocument;

                if (this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked.GetValueOrDefault())
                    itemStiPdfUserAccessPermissions |= StiUserAccessPrivileges.AddOrModifyTextAnnotations;

                return itemStiPdfUserAccessPermissions;
            }
            set
            {
                // Each box is set from its own flag, so a value with no flags clears all four.
                this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked = value.HasFlag(StiUserAccessPrivileges.CopyTextAndGraphics);
                this.documentSecurity.checkBoxAllowModifyContents.IsChecked = value.HasFlag(StiUserAccessPrivileges.ModifyContents);
                this.documentSecurity.checkBoxAllowPrintDocument.IsChecked = value.HasFlag(StiUserAccessPrivileges.PrintDocument);
                this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked = value.HasFlag(StiUserAccessPrivileges.AddOrModifyTextAnnotations);
            }
        }

        public string UserPassword
        {
            get
            {
                return this.documentSecurity.textBoxUserPassword.Text;
            }
            set
            {
                this.documentSecurity.textBoxUserPassword.Text = value;
            }
        }

        public string OwnerPassword
        {
            get
            {
                return this.documentSecurity.textBoxOwnerPassword.Text;
            }
            set
            {
                this.documentSecurity.textBoxOwnerPassword.Text = value;
            }
        }

        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.checkBoxExportRtfTextAsImage.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxExportRtfTextAsImage.IsChecked = value;
            }
        }

        public string SubjectNameString
        {
            get
            {
                return this.textBoxDigitalSignature.Text;
            }
            set
            {
                this.textBoxDigitalSignature.Text = value;
            }
        }

        /// <summary>
        /// Always false: the certificate is picked through ButtonGetDigitalSignature_Click rather
        /// than during export.
        /// </summary>
        public bool GetCertificateFromCryptoUI => false;

        public bool UseDigitalSignature
        {
            get
            {
                return this.checkBoxDigitalSignature.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxDigitalSignature.IsChecked = value;
            }
        }

        public StiPdfEncryptionKeyLength EncryptionKeyLength
        {
            get
            {
                // Index 0, an unlisted index and no selection (-1) all fall back to Bit40.
                switch (this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex)
                {
                    case 1:
                        return StiPdfEncryptionKeyLength.Bit128;
                    case 2:
                        return StiPdfEncryptionKeyLength.Bit128_r4;
                    case 3:
                        return StiPdfEncryptionKeyLength.Bit256_r5;
                    case 4:
                        return StiPdfEncryptionKeyLength.Bit256_r6;
                    default:
                        return StiPdfEncryptionKeyLength.Bit40;
                }
            }
            set
            {
                // Values outside the five listed lengths leave the combo box unchanged.
                switch (value)
                {
                    case StiPdfEncryptionKeyLength.Bit40:
                        this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 0;
                        break;
                    case StiPdfEncryptionKeyLength.Bit128:
                        this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 1;
                        break;
                    case StiPdfEncryptionKeyLength.Bit128_r4:
                        this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 2;
                        break;
                    case StiPdfEncryptionKeyLength.Bit256_r5:
                        this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 3;
                        break;
                    case StiPdfEncryptionKeyLength.Bit256_r6:
                        this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 4;
                        break;
                }
            }
        }

        public StiPdfComplianceMode PdfComplianceMode
        {
            get
            {
                // The mode counts only while the PDF/A check box is checked. Otherwise, or if the
                // combo index is outside 0 to 2, the result is None.
                if (this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault())
                {
                    switch (this.comboBoxComplianceMode.SelectedIndex)
                    {
                        case 0: return StiPdfComplianceMode.A1;
                        case 1: return StiPdfComplianceMode.A2;
                        case 2: return StiPdfComplianceMode.A3;
                    }
                }
                return StiPdfComplianceMode.None;
            }
            set
            {
                switch (value)
                {
                    // None only unchecks the box and leaves the combo selection in place, so
                    // rechecking restores the previous mode.
                    case StiPdfComplianceMode.None:
                        this.checkBoxPdfACompliance.IsChecked = false;
                        break;
                    case StiPdfComplianceMode.A1:
                        this.checkBoxPdfACompliance.IsChecked = true;
                        this.comboBoxComplianceMode.SelectedIndex = 0;
                        break;
                    case StiPdfComplianceMode.A2:
                        this.checkBoxPdfACompliance.IsChecked = true;
                        this.comboBoxComplianceMode.SelectedIndex = 1;
                        break;
                    case StiPdfComplianceMode.A3:
                        this.checkBoxPdfACompliance.IsChecked = true;
                        this.comboBoxComplianceMode.SelectedIndex = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Filled in by ButtonGetDigitalSignature_Click when a certificate is chosen.
        /// </summary>
        public string CertificateThumbprint { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets captions, tooltips and the two text-based item lists from the current localization.
        /// Calling it again rebuilds those lists and resets the resolution mode to Exactly.
        /// </summary>
        public void Localize()
        {
            // Each call hands a label, its panel and its info image to the helper, together with
            // the localized caption and help text.
            StiTextBlockInfoCreator.Do(this.panelAllowEditable, this.labelAllowEditable, this.labelAllowEditableImageInfo, StiLocalization.Get("Export", "AllowEditable"), null, StiLocalization.Get("HelpViewer", "AllowEditable"));
            StiTextBlockInfoCreator.Do(this.panelImageCompressionMethod, this.labelImageCompressionMethod, this.labelImageCompressionMethodImageInfo, StiLocalization.Get("Export", "ImageCompressionMethod"), null, StiLocalization.Get("HelpViewer", "ImageCompressionMethod"));
            StiTextBlockInfoCreator.Do(this.panelImageResolution, this.labelImageResolution, this.labelImageResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
            StiTextBlockInfoCreator.Do(this.panelImageQuality, this.labelImageQuality, this.labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQualityPdf"));

            StiCheckBoxInfoCreator.Do(this.checkBoxPdfACompliance, StiLocalization.Get("Export", "PdfACompliance"), null, StiLocalization.Get("HelpViewer", "PdfACompliance"));
            StiCheckBoxInfoCreator.Do(this.checkBoxEmbeddedFonts, StiLocalization.Get("Export", "EmbeddedFonts"), null, StiLocalization.Get("HelpViewer", "EmbeddedFonts"));
            StiCheckBoxInfoCreator.Do(this.checkBoxExportRtfTextAsImage, StiLocalization.Get("Export", "ExportRtfTextAsImage"), null, StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage"));
            StiCheckBoxInfoCreator.Do(this.checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

            // '&' marks the access key in the localization strings and becomes Avalonia's '_'
            // marker here. For the combo box items further down, it is dropped entirely.
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            // The trailing ':' is stripped from this caption.
            this.labelImageResolutionMode.Text = StiLocalization.Get("Export", "ImageResolutionMode").Replace("&", "_").Replace(":", "");
            this.btDocumentSecurity.Content = StiLocalization.Get("Export", "DocumentSecurity").Replace("&", "_");
            this.checkBoxDigitalSignature.Content = StiLocalization.Get("Export", "DigitalSignature").Replace("&", "_");
            ToolTip.SetTip(this.checkBoxDigitalSignature, StiLocalization.Get("HelpViewer", "DigitalSignature"));

            // The order matters: index 0 is No and index 1 is Yes. The AllowEditable getter,
            // SaveSettings and the constructor all rely on it.
            this.comboBoxAllowEditable.ItemsSource = new string[] {
                StiLocalization.Get("Buttons", "No").Replace("&", ""),
                StiLocalization.Get("Buttons", "Yes").Replace("&", ""),
            };

            this.comboBoxImageResolutionMode.ItemsSource = new string[] {
                StiLocalization.Get("Export", "Exactly"),
                StiLocalization.Get("Export", "NoMoreThan"),
                StiLocalization.Get("Export", "Auto"),
            };
            this.comboBoxImageResolutionMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Applies the current theme's label brush once, at construction. The check boxes keep
        /// their default styling.
        /// </summary>
        private void DoTheming()
        {
            this.labelAllowEditable.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageCompressionMethod.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageResolutionMode.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Reads every property at call time, so it reflects the controls' state at that moment.
        /// </summary>
        public StiPdfExportSettings GetExportSettings()
        {
            var settings = new StiPdfExportSettings
            {
                PageRange = this.PagesRange,
                ImageQuality = this.ImageQuality,
                ImageCompressionMethod = this.ImageCompressionMethod,
                ImageResolution = this.Resolution,
                EmbeddedFonts = this.EmbeddedFonts && this.EmbeddedFontsEnabled,
                ExportRtfTextAsImage = this.ExportRtfTextAsImage,
                PasswordInputUser = this.UserPassword,
                PasswordInputOwner = this.OwnerPassword,
                UserAccessPrivileges = this.UserAccessPrivileges,
                KeyLength = this.EncryptionKeyLength,
                GetCertificateFromCryptoUI = this.GetCertificateFromCryptoUI,
                UseDigitalSignature = this.UseDigitalSignature,
                SubjectNameString = this.SubjectNameString,
                PdfComplianceMode = this.PdfComplianceMode,
                ImageFormat = this.ImageFormat,
                DitheringType = this.MonochromeDitheringType
            };

            return settings;
        }

        /// <summary>
        /// True whenever PdfComplianceMode is anything but None, so it also depends on the
        /// compliance combo index.
        /// </summary>
        public bool PdfACompliance => this.PdfComplianceMode != StiPdfComplianceMode.None;

        /// <summary>
        /// A global export option can lock all three signature controls. Otherwise the check box
        /// stays usable, and the button and subject text box follow its checked state.
        /// </summary>
        private void RefreshDigitalCertificateStatus()
        {
            if (StiOptions.Export.Pdf.DisableDigitalSignatureButtonInExportMenu)
            {
                this.checkBoxDigitalSignature.IsEnabled = false;
                this.buttonGetDigitalSignature.IsEnabled = false;
                this.textBoxDigitalSignature.IsEnabled = false;
            }
            else
            {
                this.checkBoxDigitalSignature.IsEnabled = true;
                this.buttonGetDigitalSignature.IsEnabled = this.checkBoxDigitalSignature.IsChecked.GetValueOrDefault();
                this.textBoxDigitalSignature.IsEnabled = this.checkBoxDigitalSignature.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Load runs before the writes and Save after them. Each key matches one read in the
        /// constructor, so a key renamed in one place must be renamed in the other.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.settingsName, "PagesRanges", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.settingsName, "EmbeddedFonts", this.checkBoxEmbeddedFonts.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "PrintDocument", this.documentSecurity.checkBoxAllowPrintDocument.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "ModifyContents", this.documentSecurity.checkBoxAllowModifyContents.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "CopyTextAndGraphics", this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "AddOrModifyTextAnnotations", this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "EncryptionKeyLength", this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex, false);
            // The "No" item (index 0) is stored as 1 and any other index as 2. The constructor
            // casts this integer back to StiPdfAllowEditable.
            StiSettings.Set(this.settingsName, "AllowEditable", this.comboBoxAllowEditable.SelectedIndex == 0 ? 1 : 2, false);
            StiSettings.Set(this.settingsName, "PdfACompliance", this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "ComplianceMode", this.comboBoxComplianceMode.SelectedIndex, false);
            StiSettings.Set(this.settingsName, "ImageResolution", this.comboBoxImageResolution.SelectedIndex, false);
            StiSettings.Set(this.settingsName, "CompressionMethod", this.comboBoxImageCompressionMethod.SelectedIndex, false);
            // Stored as the percent text, for example "75". It is written only when an int item is
            // selected, so no selection keeps the previous saved value.
            if (this.comboBoxImageQuality.SelectedItem is int)
                StiSettings.Set(this.settingsName, "ImageQuality", ((int)this.comboBoxImageQuality.SelectedItem).ToString());
            StiSettings.Set(this.settingsName, "ImageResolutionMode", this.comboBoxImageResolutionMode.SelectedIndex, false);
            StiSettings.Save();
        }
        #endregion

        /// <summary>
        /// The order is required: named controls must be found before Localize and DoTheming touch
        /// them, and each ItemsSource must be set before its saved index is applied.
        /// </summary>
        public StiPdfExportSetupControl()
        {
            this.InitializeComponent();
            this.settingsName = this.GetType().Name;
            this.Localize();
            this.DoTheming();
            // The two items give indices 0 and 1. The ImageFormat and dithering properties also
            // interpret higher indices of this combo box.
            this.comboBoxImageCompressionMethod.ItemsSource = new string[] { "Jpeg", "Flate", };
            this.comboBoxImageCompressionMethod.SelectedIndex = 0;
            this.comboBoxImageResolution.ItemsSource = new float[] { 50f, 75f, 100f, 200f, 300f, 400f, 500f, 600f, 1200f };
            // Index 2 is 100 in this list, matching the default used for the saved
            // "ImageResolution" below.
            this.comboBoxImageResolution.SelectedIndex = 2;
            this.comboBoxImageQuality.ItemsSource = new int[] { 25, 50, 75, 100 };
            // Index 2 is 75 percent, matching the "75" default used when restoring "ImageQuality".
            this.comboBoxImageQuality.SelectedIndex = 2;

            this.comboBoxComplianceMode.ItemsSource = new string[] { "PDF/A-1", "PDF/A-2", "PDF/A-3", };
            this.comboBoxComplianceMode.SelectedIndex = 0;

            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", false);
            this.checkBoxEmbeddedFonts.IsChecked = StiSettings.GetBool(this.settingsName, "EmbeddedFonts", true);
            this.documentSecurity.checkBoxAllowPrintDocument.IsChecked = StiSettings.GetBool(this.settingsName, "PrintDocument", true);
            this.documentSecurity.checkBoxAllowModifyContents.IsChecked = StiSettings.GetBool(this.settingsName, "ModifyContents", true);
            this.documentSecurity.checkBoxAllowCopyTextAndGraphics.IsChecked = StiSettings.GetBool(this.settingsName, "CopyTextAndGraphics", true);
            this.documentSecurity.checkBoxAllowAddOrModifyTextAnnotations.IsChecked = StiSettings.GetBool(this.settingsName, "AddOrModifyTextAnnotations", true);
            this.checkBoxExportRtfTextAsImage.IsChecked = StiSettings.GetBool(this.settingsName, "ExportRtfTextAsImage", false);
            if (this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex == -1) this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = 0;
            this.documentSecurity.comboBoxEncryptionKeyLength.SelectedIndex = StiSettings.GetInt(this.settingsName, "EncryptionKeyLength", 0, false);
            this.checkBoxPdfACompliance.IsChecked = StiSettings.GetBool(this.settingsName, "PdfACompliance", false);
            if (this.comboBoxComplianceMode.SelectedIndex == -1) this.comboBoxComplianceMode.SelectedIndex = 0;
            // The line above ensures the default passed here is at least 0, so a missing key
            // selects the first mode.
            this.comboBoxComplianceMode.SelectedIndex = StiSettings.GetInt(this.settingsName, "ComplianceMode", this.comboBoxComplianceMode.SelectedIndex, false);
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.settingsName, "ImageResolution", 2, false);
            this.comboBoxImageCompressionMethod.SelectedIndex = StiSettings.GetInt(this.settingsName, "CompressionMethod", 0, false);
            float imageQuality;
            // The saved percent text is parsed and scaled to a fraction for the ImageQuality
            // setter. For example, "75" gives 0.75 and selects index 2. Unparsable text leaves the
            // default selection.
            if (float.TryParse(StiSettings.GetStr(this.settingsName, "ImageQuality", "75"), out imageQuality))
            {
                this.ImageQuality = imageQuality / 100f;
            }
            var imageResolutionMode = StiSettings.GetInt(this.settingsName, "ImageResolutionMode", 0, false);
            // Only indices 0 to 2 exist in the mode list, so larger saved values are ignored.
            if (imageResolutionMode < 3) this.comboBoxImageResolutionMode.SelectedIndex = imageResolutionMode;

            var allowEditable = (StiPdfAllowEditable)StiSettings.GetInt(this.settingsName, "AllowEditable", 1, false);
            // Only an exact match with StiPdfAllowEditable.No selects the "No" item. Every other
            // stored integer selects Yes.
            this.comboBoxAllowEditable.SelectedIndex = allowEditable == StiPdfAllowEditable.No ? 0 : 1;

            var dropDownButton = this.btDocumentSecurity;
            // The security control is shown in a flyout above the button. The properties read it
            // whether or not the flyout has ever been opened.
            dropDownButton.Flyout = new Flyout
            {
                Placement = PlacementMode.TopEdgeAlignedLeft,
                Content = this.documentSecurity
            };

            // The digital signature state is refreshed once, after the template is applied.
            this.TemplateApplied += this.This_TemplateApplied;
        }

        private void This_TemplateApplied(object sender, TemplateAppliedEventArgs e)
        {
            // Unsubscribes first, so the refresh runs only on the first template application.
            this.TemplateApplied -= this.This_TemplateApplied;
            this.RefreshDigitalCertificateStatus();
        }

        /// <summary>
        /// Turning on PDF/A forces embedded fonts on and locks both the fonts box and the document
        /// security button.
        /// </summary>
        private void CheckBoxPdfACompliance_Checked(object sender, RoutedEventArgs e)
        {
            this.checkBoxEmbeddedFonts.IsChecked = true;
            this.checkBoxEmbeddedFonts.IsEnabled = !this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault();
            this.btDocumentSecurity.IsEnabled = !this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Unlocks the fonts box and the security button again. The fonts box keeps the checked
        /// state it was forced to.
        /// </summary>
        private void CheckBoxPdfACompliance_Unchecked(object sender, RoutedEventArgs e)
        {
            this.checkBoxEmbeddedFonts.IsEnabled = !this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault();
            this.btDocumentSecurity.IsEnabled = !this.checkBoxPdfACompliance.IsChecked.GetValueOrDefault();
        }

        private void ComboBoxImageCompressionMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check lets this run before InitializeComponent has found
            // comboBoxImageQuality, since the compression combo box can change selection first.
            if (this.comboBoxImageQuality != null)
            {
                // Quality is enabled only for the Jpeg item (index 0).
                this.comboBoxImageQuality.IsEnabled = (this.comboBoxImageCompressionMethod.SelectedIndex == 0);
            }
        }

        private void CheckBoxDigitalSignature_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.RefreshDigitalCertificateStatus();

            // Checking the box with an empty or blank subject opens the certificate picker
            // straight away.
            if (this.checkBoxDigitalSignature.IsChecked.GetValueOrDefault() && string.IsNullOrWhiteSpace(this.textBoxDigitalSignature.Text))
            {
                this.ButtonGetDigitalSignature_Click(sender, e);
            }
        }

        private void ButtonGetDigitalSignature_Click(object sender, RoutedEventArgs e)
        {
            string thumb;
            string subj;
            string issuer;
            // A null thumbprint means no certificate was returned. In that case the current
            // subject and thumbprint stay as they were.
            thumb = StiPdfSecurity.GetCertificateThumbprintFromCryptoUI(false, out subj, out issuer);

            if (thumb != null)
            {
                this.CertificateThumbprint = thumb;
                this.textBoxDigitalSignature.Text = subj;
                // After a pick, the subject shown comes from the certificate, so the text box is
                // made read-only.
                this.textBoxDigitalSignature.IsReadOnly = true;
            }
        }
        /// <summary>
        /// Loads the XAML unless told not to, then binds each field by name. If an element or the
        /// name scope is not found, its field is left null.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }

            this.pagesRange = this.FindNameScope()?.Find<StiPagesRangeControl>("pagesRange");
            this.expanderExportSettings = this.FindNameScope()?.Find<global::Avalonia.Controls.Expander>("expanderExportSettings");
            this.panelAllowEditable = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("panelAllowEditable");
            this.labelAllowEditable = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelAllowEditable");
            this.labelAllowEditableImageInfo = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("labelAllowEditableImageInfo");
            this.comboBoxAllowEditable = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxAllowEditable");
            this.panelImageCompressionMethod = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("panelImageCompressionMethod");
            this.labelImageCompressionMethod = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelImageCompressionMethod");
            this.labelImageCompressionMethodImageInfo = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("labelImageCompressionMethodImageInfo");
            this.comboBoxImageCompressionMethod = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageCompressionMethod");
            this.labelImageResolutionMode = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelImageResolutionMode");
            this.comboBoxImageResolutionMode = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageResolutionMode");
            this.panelImageResolution = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("panelImageResolution");
            this.labelImageResolution = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelImageResolution");
            this.labelImageResolutionImageInfo = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("labelImageResolutionImageInfo");
            this.comboBoxImageResolution = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageResolution");
            this.labelDpi = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelDpi");
            this.panelImageQuality = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("panelImageQuality");
            this.labelImageQuality = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelImageQuality");
            this.labelImageQualityImageInfo = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("labelImageQualityImageInfo");
            this.comboBoxImageQuality = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageQuality");
            this.labelImageQualityPercent = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelImageQualityPercent");
            this.checkBoxPdfACompliance = this.FindNameScope()?.Find<global::Avalonia.Controls.CheckBox>("checkBoxPdfACompliance");
            this.comboBoxComplianceMode = this.FindNameScope()?.Find<global::Avalonia.Controls.ComboBox>("comboBoxComplianceMode");
            this.checkBoxEmbeddedFonts = this.FindNameScope()?.Find<global::Avalonia.Controls.CheckBox>("checkBoxEmbeddedFonts");
            this.checkBoxExportRtfTextAsImage = this.FindNameScope()?.Find<global::Avalonia.Controls.CheckBox>("checkBoxExportRtfTextAsImage");
            this.checkBoxDigitalSignature = this.FindNameScope()?.Find<global::Avalonia.Controls.CheckBox>("checkBoxDigitalSignature");
            this.textBoxDigitalSignature = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBox>("textBoxDigitalSignature");
            this.buttonGetDigitalSignature = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonGetDigitalSignature");
            this.btDocumentSecurity = this.FindNameScope()?.Find<global::Avalonia.Controls.DropDownButton>("btDocumentSecurity");
            this.checkBoxOpenAfterExport = this.FindNameScope()?.Find<global::Avalonia.Controls.CheckBox>("checkBoxOpenAfterExport");
        }
    }
}
