/*
 * A WPF panel edits the options for exporting a report to either PowerPoint 2007 or XPS, and
 * ExportFormat chooses which one. The option values live only in the child controls, and the
 * properties read or write them directly. InitSettings copies an existing settings object into the
 * controls, and GetExportSettings builds a new one from them. The constructor localizes the panel
 * and fills the combo boxes before Loaded fires. On Loaded, ResetSettings restores saved choices
 * from StiSettings under this control's Name unless EnableServerMode was called first, and
 * SaveSettings writes them back under the same keys.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// Interaction logic for StiPptExportSetupControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiPptExportSetupControl : UserControl, IStiExportSettingsControl
    {
        #region Properties
        /// <summary>
        /// Set only by EnableServerMode; once true, the Loaded handler no longer restores saved
        /// settings, so the controls keep their XAML defaults or whatever InitSettings supplies.
        /// </summary>
        bool isServerMode;
        StiExportFormat exportFormat;
        public StiExportFormat ExportFormat
        {
            get
            {
                return exportFormat;
            }
            set
            {
                exportFormat = value;
                // Only the PowerPoint settings carry EmbeddedFonts (see GetExportSettings), so the
                // checkbox is collapsed for XPS and any other format.
                checkBoxEmbeddedFonts.Visibility = value == StiExportFormat.Ppt2007 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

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

        public bool OpenAfterExport
        {
            get
            {
                return checkBoxOpenAfterExport.IsChecked == true;
            }
        }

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

        public bool OpenAfterExportVisible
        {
            get
            {
                return checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            }
            set
            {
                // Hidden keeps the checkbox's layout space, whereas EnableServerMode collapses it
                // entirely.
                checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return checkBoxOpenAfterExport.IsEnabled;
            }
            set
            {
                checkBoxOpenAfterExport.IsEnabled = value;
            }
        }


        public float Resolution
        {
            get
            {
                // Reads the displayed text of the selected item and strips any percent sign before
                // parsing, so an item shown as "200%" yields 200f.
                return float.Parse(comboBoxImageResolution.SelectionBoxItem.ToString().Replace("%", string.Empty).Trim());
            }
            set
            {
                // The value is truncated to int, so 75.9 selects the 75 entry. A value not in the
                // list (e.g. 150) leaves the current selection unchanged. The indexes assume the
                // items run 10, 25, 50, 75, 100, 200, 300, 400, 500 in order.
                switch ((int)value)
                {
                    case 10: comboBoxImageResolution.SelectedIndex = 0; break;
                    case 25: comboBoxImageResolution.SelectedIndex = 1; break;
                    case 50: comboBoxImageResolution.SelectedIndex = 2; break;
                    case 75: comboBoxImageResolution.SelectedIndex = 3; break;
                    case 100: comboBoxImageResolution.SelectedIndex = 4; break;
                    case 200: comboBoxImageResolution.SelectedIndex = 5; break;
                    case 300: comboBoxImageResolution.SelectedIndex = 6; break;
                    case 400: comboBoxImageResolution.SelectedIndex = 7; break;
                    case 500: comboBoxImageResolution.SelectedIndex = 8; break;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                int qualityInt;
                // If parsing fails, qualityInt stays 0, so an empty or non-numeric box yields
                // quality 0f. Text "75" yields 0.75f.
                int.TryParse(comboBoxImageQuality.Text, out qualityInt);
                return qualityInt / 100f;
            }
            set
            {
                // Converts a 0–1 fraction to a whole percent by truncation, so 0.75 becomes "75"
                // and 0.999 becomes "99". Setting Text also runs the TextChanged clamp.
                comboBoxImageQuality.Text = ((int)(value * 100)).ToString();
            }
        }

        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.checkBoxExportRtfTextAsImage.IsChecked == true;
            }
            set
            {
                this.checkBoxExportRtfTextAsImage.IsChecked = value;
            }
        }

        public bool EmbeddedFonts
        {
            get
            {
                return this.checkBoxEmbeddedFonts.IsChecked == true;
            }
            set
            {
                this.checkBoxEmbeddedFonts.IsChecked = value;
            }
        }

        public string EncryptionPassword
        {
            get
            {
                return this.textBoxEncryptionPassword.Text;
            }
        }

        public ImageFormat ImageFormat
        {
            get
            {
                // Index 0 is the Auto entry and maps to null, as does any index other than 1
                // (JPEG) or 2 (PNG), including -1 when nothing is selected.
                return comboBoxImageFormat.SelectedIndex == 0 ? null : comboBoxImageFormat.SelectedIndex == 1 ? ImageFormat.Jpeg : comboBoxImageFormat.SelectedIndex == 2 ? ImageFormat.Png : null;
            }
        }

        public StiImageResolutionMode ImageResolutionMode
        {
            get
            {
                // The index order must match the items Localize adds. No selection (-1) or an
                // unknown index falls back to Exactly.
                switch (comboBoxImageResolutionMode.SelectedIndex)
                {
                    case 0: return StiImageResolutionMode.Auto;
                    case 1: return StiImageResolutionMode.Exactly;
                    case 2: return StiImageResolutionMode.NoMoreThan;
                    default: return StiImageResolutionMode.Exactly;
                }
            }
            set
            {
                // Any other enum value leaves the current selection unchanged.
                switch (value)
                {
                    case StiImageResolutionMode.Auto:
                        comboBoxImageResolutionMode.SelectedIndex = 0;
                        break;
                    case StiImageResolutionMode.Exactly:
                        comboBoxImageResolutionMode.SelectedIndex = 1;
                        break;
                    case StiImageResolutionMode.NoMoreThan:
                        comboBoxImageResolutionMode.SelectedIndex = 2;
                        break;
                }
            }
        }
        #endregion

        #region IStiExportSettingsControl
        public void Localize()
        {
            // Replacing "&" with "_" turns the localized accelerator marker into WPF's access-key
            // prefix.
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            this.checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            this.labelImageResolutionMode.Text = Base.Localization.Loc.GetCleaned("Export", "ImageResolutionMode");
            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality").Replace("&", "_").Replace(":", "");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution").Replace("&", "_").Replace(":", "");
            this.labelImageResolutionMode.Text = Base.Localization.Loc.GetCleaned("Export", "ImageResolutionMode");
            this.labelImageQuality.Text = Base.Localization.Loc.GetCleaned("Export", "ImageQuality");
            this.labelEncryptionPassword.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.checkBoxExportRtfTextAsImage.Content = StiLocalization.Get("Export", "ExportRtfTextAsImage").Replace("&", "_");
            this.checkBoxEmbeddedFonts.Content = StiLocalization.Get("Export", "EmbeddedFonts");

            // The items are cleared before they are added, so calling Localize again does not
            // duplicate entries. Their order (Auto, Exactly, NoMoreThan) is what the
            // ImageResolutionMode switches rely on.
            this.comboBoxImageResolutionMode.BeginInit();
            this.comboBoxImageResolutionMode.Items.Clear();
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Auto"));
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Exactly"));
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "NoMoreThan"));
            this.comboBoxImageResolutionMode.EndInit();
            // Clearing the items drops the selection, so Exactly is reselected here as the
            // default.
            this.comboBoxImageResolutionMode.SelectedIndex = 1;

            // Auto, JPEG, PNG order is what the ImageFormat getter and the "PNG" check in the
            // selection handler rely on. No selection is made here; ResetSettings and LoadSettings
            // choose it.
            this.comboBoxImageFormat.BeginInit();
            this.comboBoxImageFormat.Items.Clear();
            this.comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "Auto"));
            this.comboBoxImageFormat.Items.Add("JPEG");
            this.comboBoxImageFormat.Items.Add("PNG");
            this.comboBoxImageFormat.EndInit();

            labelImageResolution.SetToolTipText(StiLocalization.Get("HelpViewer", "ImageResolution"));
            labelImageQuality.SetToolTipText(StiLocalization.Get("HelpViewer", "ImageQuality"));
            checkBoxExportRtfTextAsImage.SetToolTipText(null, StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage"));
            checkBoxOpenAfterExport.SetToolTipText(null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
        }

        public StiExportFormat GetExportFormat()
        {
            return this.ExportFormat;
        }

        /// <summary>
        /// Any format other than Ppt2007, not only Xps, gets the XPS service.
        /// </summary>
        public StiExportService GetExportService()
        {
            return this.ExportFormat == StiExportFormat.Ppt2007
                ? (StiExportService)new StiPowerPointExportService()
                : new StiXpsExportService();
        }

        /// <summary>
        /// The runtime type of settings picks the branch, and any other settings type changes
        /// nothing. The XPS branch leaves resolution mode, password and embedded fonts untouched,
        /// and the PowerPoint branch leaves ExportRtfTextAsImage as it was.
        /// </summary>
        public void InitSettings(StiExportSettings settings)
        {
            var xpsSettings = settings as StiXpsExportSettings;
            if (xpsSettings != null)
            {
                this.PagesRange = xpsSettings.PageRange;
                this.ImageQuality = xpsSettings.ImageQuality;
                this.Resolution = xpsSettings.ImageResolution;
                this.ExportRtfTextAsImage = xpsSettings.ExportRtfTextAsImage;
            }
            var ppt2007Settings = settings as StiPowerPointExportSettings;
            if (ppt2007Settings != null)
            {
                this.PagesRange = ppt2007Settings.PageRange;
                this.ImageQuality = ppt2007Settings.ImageQuality;
                this.Resolution = ppt2007Settings.ImageResolution;
                this.textBoxEncryptionPassword.Text = ppt2007Settings.EncryptionPassword;
                this.ImageResolutionMode = ppt2007Settings.ImageResolutionMode;
                this.EmbeddedFonts = ppt2007Settings.EmbeddedFonts;
            }
        }

        /// <summary>
        /// Builds a new settings object from the current control values. It returns null when
        /// ExportFormat is neither Xps nor Ppt2007, so callers must set ExportFormat first.
        /// </summary>
        public StiExportSettings GetExportSettings()
        {
            if (this.ExportFormat == StiExportFormat.Xps)
            {
                var xpsSettings = new StiXpsExportSettings();
                xpsSettings.PageRange = this.PagesRange;
                xpsSettings.ImageQuality = this.ImageQuality;
                xpsSettings.ImageResolution = this.Resolution;
                xpsSettings.ExportRtfTextAsImage = this.ExportRtfTextAsImage;
                return xpsSettings;
            }
            else if (this.ExportFormat == StiExportFormat.Ppt2007)
            {
                var ppt2007Settings = new StiPowerPointExportSettings();
                ppt2007Settings.PageRange = this.PagesRange;
                ppt2007Settings.ImageResolution = this.Resolution;
                ppt2007Settings.ImageQuality = this.ImageQuality;
                ppt2007Settings.EncryptionPassword = this.EncryptionPassword;
                ppt2007Settings.ImageResolutionMode = this.ImageResolutionMode;
                ppt2007Settings.EmbeddedFonts = this.EmbeddedFonts;
                return ppt2007Settings;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Call before the control loads so that the Loaded handler sees the flag and skips
        /// restoring saved settings.
        /// </summary>
        public void EnableServerMode()
        {
            this.isServerMode = true;
            this.checkBoxOpenAfterExport.Visibility = Visibility.Collapsed;
        }

        public void ResetSettings()
        {
            // Each value comes from StiSettings under this control's Name, with a fallback when no
            // value is stored. With nothing stored, resolution index 4 (100 with the list above),
            // mode index 1 (Exactly) and quality "75" are used.
            pagesRange.Reset();
            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", false);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.Name, "ExportSettings", false);
            // The stored flag is inverted here, so with nothing stored the page range expander
            // opens.
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", false);
            this.checkBoxExportRtfTextAsImage.IsChecked = StiSettings.GetBool(this.Name, "ExportRtfTextAsImage", true);

            this.checkBoxEmbeddedFonts.IsChecked = StiSettings.GetBool(this.Name, "EmbeddedFonts", false);
            
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", 4);
            this.comboBoxImageResolutionMode.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolutionMode", 1);
            this.comboBoxImageQuality.Text = StiSettings.GetStr(this.Name, "ImageQuality", "75");
            // Auto is selected first so that a stored index beyond the item count falls back to
            // Auto. A stored -1 passes the check and clears the selection.
            this.comboBoxImageFormat.SelectedIndex = 0;
            int index = StiSettings.GetInt(this.Name, "ImageFormat", 0);
            if (index < this.comboBoxImageFormat.Items.Count)
                this.comboBoxImageFormat.SelectedIndex = index;
        }

        /// <summary>
        /// Loads, sets each key under this control's Name, then saves. The key names must match
        /// those read in ResetSettings and LoadSettings.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(this.Name, "ExportSettings", this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked == true);
            StiSettings.Set(this.Name, "EmbeddedFonts", this.checkBoxEmbeddedFonts.IsChecked == true);

            // The resolution and the two modes are stored as list indexes, not values, so
            // reordering combo items changes what saved indexes mean.
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedIndex);
            StiSettings.Set(this.Name, "ImageQuality", this.comboBoxImageQuality.Text);
            StiSettings.Set(this.Name, "ImageResolutionMode", this.comboBoxImageResolutionMode.SelectedIndex);
            StiSettings.Set(this.Name, "ImageFormat", this.comboBoxImageFormat.SelectedIndex);
            
            StiSettings.Save();
        }

        /// <summary>
        /// Restores only the expander states and the image format, not the option values that
        /// ResetSettings restores.
        /// </summary>
        public void LoadSettings()
        {
            StiSettings.Load();
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.Name, "ExportSettings", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.Name, "PagesRanges", true);
            this.comboBoxImageFormat.SelectedIndex = 0;
            int index = StiSettings.GetInt(this.Name, "ImageFormat", 0);
            if (index < this.comboBoxImageFormat.Items.Count)
                this.comboBoxImageFormat.SelectedIndex = index;
        }

        #region EventHandlers
        /// <summary>
        /// Runs after the constructor has set Name and filled the combo boxes, so the settings keys
        /// and item indexes are valid here.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isServerMode)// don't load settings in server-mode
            {
                this.ResetSettings();
            }
        }

        /// <summary>
        /// Copies the picked preset's content into the editable text, which ImageQuality parses.
        /// The cast requires each item to be a ComboBoxItem.
        /// </summary>
        private void ComboBoxImageQuality_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxImageQuality.SelectedItem != null)
            {
                string text = (((ComboBoxItem)this.comboBoxImageQuality.SelectedItem).Content).ToString();
                this.comboBoxImageQuality.Text = text;
            }
        }

        private void ComboBoxImageQuality_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input is rejected by default and allowed only when the typed text parses as an int,
            // so "7" passes and "a" or "." is blocked.
            e.Handled = true;
            if (!string.IsNullOrEmpty(e.Text))
            {
                int symbol;
                e.Handled = !int.TryParse(e.Text, out symbol);
            }
        }

        private void ComboBoxImageQuality_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text is left alone, so ImageQuality then reads 0.
            if (!string.IsNullOrEmpty(comboBoxImageQuality.Text))
            {
                int quality = 0;
                // Normalizes valid input: "007" becomes "7". Anything out of 0–100 or unparsable,
                // such as a pasted "150", is replaced with "100".
                if ((int.TryParse(comboBoxImageQuality.Text, out quality))&&(quality >= 0 && quality <= 100))
                {
                    comboBoxImageQuality.Text = quality.ToString();
                }
                else
                {
                    comboBoxImageQuality.Text = "100";
                }
            }
        }

        private void ComboBoxImageFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string text = comboBoxImageFormat.SelectedItem as string;
            // PNG is lossless, so the quality label and box are disabled for it and enabled again
            // for Auto or JPEG.
            if (text == "PNG")
            {
                labelImageQuality.IsEnabled = false;
                comboBoxImageQuality.IsEnabled = false;
                label1.IsEnabled = false;
            }
            else
            {
                labelImageQuality.IsEnabled = true;
                comboBoxImageQuality.IsEnabled = true;
                label1.IsEnabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Name comes from StiWindowHelper and serves as the StiSettings key prefix, so it must be
        /// set before Loaded triggers ResetSettings. Localize fills the combo boxes so that later
        /// index assignments have items to select.
        /// </summary>
        public StiPptExportSetupControl()
        {
            InitializeComponent();
            this.Name = StiWindowHelper.GetName(this);
            Localize();
        }
    }
}
