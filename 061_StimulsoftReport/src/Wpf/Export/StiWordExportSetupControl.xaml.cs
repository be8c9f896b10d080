/*
 * Provides a WPF panel for setting up Word export. It edits a Word export settings object through
 * InitSettings and GetExportSettings, and the exporter comes from GetExportService. The
 * constructor localizes the labels, then builds the editing-restriction choices inside a separate
 * document-security control, which is shown in a popup. Some options, such as image quality, are
 * read and written through control text rather than through bound values. The panel also stores
 * its own UI state under its window name. ResetSettings and LoadSettings read that state back from
 * StiSettings, SaveSettings writes it, and each of them calls StiSettings.Load first.
 */
using System;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export.Wpf;

namespace Stimulsoft.Report.Wpf.Export
{
	/// <summary>
	/// Interaction logic for StiWordExportSetupControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiWordExportSetupControl : UserControl, IStiExportSettingsControl
	{
        public StiWordExportSetupControl()
        {
            // InitializeComponent must run first, because Localize and Build write into the
            // controls it creates.
            InitializeComponent();

            this.Name = StiWindowHelper.GetName(this);
            // Localize fills the resolution-mode and image-format combo boxes. The index-based
            // getters below depend on the order of those items.
            Localize();
            Build();

            // The handler is attached after Build, so the SelectedIndex = 2 that Build sets does
            // not run it. The password box keeps its initial enabled state until the user or a
            // setter changes the selection.
            this.documentSecurity.comboBoxRestrictEditing.SelectionChanged += ComboBoxRestrictEditing_SelectionChanged;
        }

		#region Events
		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// In server mode the stored preferences are not applied when the control loads. The
			// controls keep whatever InitSettings or LoadSettings put in them.
			if (!isServerMode)
				ResetSettings();
		}

        private void ComboBoxImageQuality_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Picking a preset copies its text into the editable text, and that text is what
            // ImageQuality and SaveSettings actually read.
            if (comboBoxImageQuality.SelectedItem != null)
                comboBoxImageQuality.Text = ((ComboBoxItem)comboBoxImageQuality.SelectedItem).Content.ToString();
        }

        private void ComboBoxImageQuality_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Every typed chunk is rejected by default. A chunk passes only if it parses as an
            // int, so "7" is accepted while "a", "-" and "." are dropped.
            e.Handled = true;

            if (!string.IsNullOrEmpty(e.Text))
            {
                e.Handled = !int.TryParse(e.Text, out _);
                return;
            }
        }

        private void ComboBoxImageQuality_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(comboBoxImageQuality.Text))
                return;

            // Text that parses and lies in 0..100 is written back in its parsed form, so "007"
            // becomes "7". Anything else, such as "150" or text pasted around the input filter, is
            // replaced with "100".
            if (int.TryParse(comboBoxImageQuality.Text, out int value) && (value >= 0) && (value <= 100))
                comboBoxImageQuality.Text = value.ToString();
            else
                comboBoxImageQuality.Text = "100";
        }

        private void BtDocumentSecurity_Click(object sender, RoutedEventArgs e)
        {
            // The popup is built only on the first click and reused afterwards. Its offset
            // therefore uses the button height from that first click.
            if (popupDocumentSecurity == null)
                popupDocumentSecurity = new Popup
                {
                    Child = documentSecurity,
                    Placement = PlacementMode.Bottom,
                    PlacementTarget = btDocumentSecurity,
                    PlacementRectangle = new Rect(0.0D, btDocumentSecurity.ActualHeight + 4.0D, 0.0D, 0.0D),
                    StaysOpen = false,
                    AllowsTransparency = true,
                    PopupAnimation = PopupAnimation.Slide
                };

            popupDocumentSecurity.IsOpen = true;
        }

        private void ComboBoxRestrictEditing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The protection password is only used when some editing restriction is chosen, so it
            // is disabled for No.
            documentSecurity.textBoxProtectionPassword.IsEnabled = !(this.RestrictEditing == StiWord2007RestrictEditing.No);
        }

        private void ComboBoxImageFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string imageFormat = comboBoxImageFormat.SelectedItem as string;

            // The item is compared with the literal "PNG" that Localize adds. For PNG the quality
            // controls are disabled, and for Auto and JPEG they are enabled.
            if (imageFormat == "PNG") //Png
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

        #region IStiExportSetupControl
        public StiPagesRange PagesRange
        {
            get
            {
                // The range is held by the pagesRange child control, and this property only
                // forwards to it.
                return pagesRange.GetPagesRange();
            }
            set
            {
                pagesRange.SetPagesRange(value);
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                return checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();
            }
        }

        public int CurrentPage
        {
            get
            {
                return pagesRange.CurrentPage;
            }
            set
            {
                pagesRange.CurrentPage = value;
            }
        }

        public StiImageResolutionMode ImageResolutionMode
        {
            get
            {
                // The indices follow the item order that Localize adds: Exactly, NoMoreThan, Auto.
                // No selection (-1) or any other index falls back to Exactly.
                if (comboBoxImageResolutionMode.SelectedIndex == 0) return StiImageResolutionMode.Exactly;
                if (comboBoxImageResolutionMode.SelectedIndex == 1) return StiImageResolutionMode.NoMoreThan;
                if (comboBoxImageResolutionMode.SelectedIndex == 2) return StiImageResolutionMode.Auto;

                return StiImageResolutionMode.Exactly;
            }
        }

        public ImageFormat ImageFormat
        {
            get
            {
                //Auto
                if (comboBoxImageFormat.SelectedIndex == 0) return null;
                //Jpeg
                if (comboBoxImageFormat.SelectedIndex == 1) return ImageFormat.Jpeg;
                //Png
                if (comboBoxImageFormat.SelectedIndex == 2) return ImageFormat.Png;

                return null;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            }
            set
            {
                // Hiding keeps the checkbox's layout space. EnableServerMode uses Collapsed
                // instead, which removes that space.
                this.checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Hidden;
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
                // The value comes from the displayed item text with any "%" removed, so "100%"
                // gives 100. The parse follows the current culture.
                return float.Parse(((ComboBox)this.comboBoxImageResolution).SelectionBoxItem.ToString().Replace("%", "").Trim());
            }
            set
            {
                // The value is truncated to an int before matching, so 99.9 becomes 99 and matches
                // no case. Only these nine values move the selection, and any other value leaves
                // the current index as it is.
                switch ((int)value)
                {
                    case 10:
                        this.comboBoxImageResolution.SelectedIndex = 0;
                        break;
                    case 25:
                        this.comboBoxImageResolution.SelectedIndex = 1;
                        break;
                    case 50:
                        this.comboBoxImageResolution.SelectedIndex = 2;
                        break;
                    case 75:
                        this.comboBoxImageResolution.SelectedIndex = 3;
                        break;
                    case 100:
                        this.comboBoxImageResolution.SelectedIndex = 4;
                        break;
                    case 200:
                        this.comboBoxImageResolution.SelectedIndex = 5;
                        break;
                    case 300:
                        this.comboBoxImageResolution.SelectedIndex = 6;
                        break;
                    case 400:
                        this.comboBoxImageResolution.SelectedIndex = 7;
                        break;
                    case 500:
                        this.comboBoxImageResolution.SelectedIndex = 8;
                        break;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                // If the text does not parse, the out value stays 0, so empty text yields quality
                // 0.
                int.TryParse(comboBoxImageQuality.Text, out int value);
                return value;
            }
            set
            {
                // The fraction is dropped, so 75.6 is shown as "75". The text change then runs
                // through the 0..100 check above.
                comboBoxImageQuality.Text = ((int)value).ToString();
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.checkBoxUsePageHeadersAndFooters.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxUsePageHeadersAndFooters.IsChecked = value;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.checkBoxRemoveEmptySpaceAtBottom.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxRemoveEmptySpaceAtBottom.IsChecked = value;
            }
        }

        public bool EmbeddedFonts
        {
            get
            {
                return this.checkBoxEmbeddedFonts.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxEmbeddedFonts.IsChecked = value;
            }
        }

        public StiWord2007RestrictEditing RestrictEditing
        {
            get
            {
                // Each item's Tag holds the enum value assigned in Build, so the cast reads the
                // choice directly. It relies on some item being selected.
                return (StiWord2007RestrictEditing)((ComboBoxItem)this.documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag;
            }
            set
            {
                // The indices match the order in which Build adds the items: No,
                // ExceptEditableFields, Yes. Any other enum value leaves the selection unchanged.
                if (value == StiWord2007RestrictEditing.No)
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 0;
                else if (value == StiWord2007RestrictEditing.ExceptEditableFields)
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 1;
                else if (value == StiWord2007RestrictEditing.Yes)
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 2;
            }
        }

        public string EncryptionPassword
        {
            get
            {
                return this.documentSecurity.textBoxEncryptionPassword.Text;
            }
            set
            {
                this.documentSecurity.textBoxEncryptionPassword.Text = value;
            }
        }

        public string ProtectionPassword
        {
            get
            {
                return this.documentSecurity.textBoxProtectionPassword.Text;
            }
            set
            {
                this.documentSecurity.textBoxProtectionPassword.Text = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // The "&" mnemonic marker in localized strings is turned into WPF's "_" access-key
            // marker. Labels also have their ":" removed.
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");

            this.checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            this.checkBoxUsePageHeadersAndFooters.Content = StiLocalization.Get("Export", "UsePageHeadersAndFooters").Replace("&", "_");
            this.checkBoxRemoveEmptySpaceAtBottom.Content = StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom");
            this.checkBoxEmbeddedFonts.Content = StiLocalization.Get("Export", "EmbeddedFonts");

            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution").Replace("&", "_").Replace(":", "");
            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality").Replace("&", "_").Replace(":", "");
            this.labelResolutionMode.Text = Loc.GetCleaned("Export", "ImageResolutionMode");
            this.labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat").Replace("&", "_");

            // BeginInit/EndInit wrap the item rebuild. Clearing first means that calling Localize
            // again does not duplicate the entries.
            this.comboBoxImageResolutionMode.BeginInit();
            this.comboBoxImageResolutionMode.Items.Clear();
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Exactly"));
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "NoMoreThan"));
            this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Auto"));
            this.comboBoxImageResolutionMode.EndInit();

            this.comboBoxImageFormat.BeginInit();
            this.comboBoxImageFormat.Items.Clear();
            // The format items must stay in the order Auto, JPEG, PNG, because ImageFormat maps
            // indices 0, 1 and 2 in that order.
            this.comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "Auto"));
            this.comboBoxImageFormat.Items.Add("JPEG");
            this.comboBoxImageFormat.Items.Add("PNG");
            this.comboBoxImageFormat.EndInit();

            this.btDocumentSecurity.Content = StiLocalization.Get("Export", "DocumentSecurity");
            this.documentSecurity.labelEncryptionPassword.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.documentSecurity.labelRestrictEditing.Text = StiLocalization.GetCleaned("Export", "RestrictEditing");
            this.documentSecurity.labelProtectionPassword.Text = StiLocalization.GetCleaned("Password", "StiSavePasswordForm");

            this.labelImageResolution.SetToolTipText(StiLocalization.Get("HelpViewer", "ImageResolution"));
            this.labelImageQuality.SetToolTipText(StiLocalization.Get("HelpViewer", "ImageQuality"));
            this.checkBoxOpenAfterExport.SetToolTipText(null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            this.checkBoxUsePageHeadersAndFooters.SetToolTipText(null, StiLocalization.Get("HelpViewer", "UsePageHeadersAndFooters"));
            this.checkBoxRemoveEmptySpaceAtBottom.SetToolTipText(null, StiLocalization.Get("HelpViewer", "RemoveEmptySpaceAtBottom"));
            this.documentSecurity.labelEncryptionPassword.SetToolTipText(StiLocalization.Get("HelpViewer", "UserPassword"));
            this.documentSecurity.labelRestrictEditing.SetToolTipText(StiLocalization.Get("HelpViewer", "RestrictEditing"));
            this.documentSecurity.labelProtectionPassword.SetToolTipText("The password required to edit document pages.");
        }

        public StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Word2007;
        }

        public StiExportService GetExportService()
        {
            return new StiWordExportService();
        }

        public void InitSettings(StiExportSettings settings)
        {
            // Settings of any other type are ignored and leave the controls unchanged.
            if (!(settings is StiWordExportSettings set))
                return;

            // These nine values are exactly the ones GetExportSettings writes back. Image
            // resolution mode and image format are not carried through the settings object.
            this.PagesRange = set.PageRange;
            this.UsePageHeadersAndFooters = set.UsePageHeadersAndFooters;
            // ImageQuality is assigned before Resolution, and each goes through its property. The
            // quality is truncated and then checked against 0..100, and the resolution only
            // applies if it is one of the listed values.
            this.ImageQuality = set.ImageQuality;
            this.Resolution = set.ImageResolution;
            this.RemoveEmptySpaceAtBottom = set.RemoveEmptySpaceAtBottom;
            this.RestrictEditing = set.RestrictEditing;
            this.EncryptionPassword = set.EncryptionPassword;
            this.ProtectionPassword = set.ProtectionPassword;
            this.EmbeddedFonts = set.EmbeddedFonts;
        }

        public StiExportSettings GetExportSettings()
        {
            // A new settings object is created on every call, so changing it afterwards does not
            // affect the panel.
            var set = new StiWordExportSettings();
            set.PageRange = this.PagesRange;
            set.UsePageHeadersAndFooters = this.UsePageHeadersAndFooters;
            set.ImageQuality = this.ImageQuality;
            set.ImageResolution = this.Resolution;
            set.RemoveEmptySpaceAtBottom = this.RemoveEmptySpaceAtBottom;
            set.RestrictEditing = this.RestrictEditing;
            set.EncryptionPassword = this.EncryptionPassword;
            set.ProtectionPassword = this.ProtectionPassword;
            set.EmbeddedFonts = this.EmbeddedFonts;

            return set;
        }
        #endregion

        /// <summary>
        /// This is set only by EnableServerMode and read by This_Loaded, where it skips
        /// ResetSettings.
        /// </summary>
        private bool isServerMode = false;
        public void EnableServerMode()
        {
            this.isServerMode = true;
            this.checkBoxOpenAfterExport.Visibility = Visibility.Collapsed;
        }

        private Popup popupDocumentSecurity;
        /// <summary>
        /// The control is created together with this panel and is reused as the popup's child.
        /// Localize, Build and the password properties all reach its inner controls through this
        /// field.
        /// </summary>
        private readonly StiMsOfficeDocumentSecurityControl documentSecurity = new StiMsOfficeDocumentSecurityControl();

		#region IStiReportSettings
		public void ResetSettings()
		{
			// The stored state is keyed by the control name, so Name is refreshed before any value
			// is read.
			this.pagesRange.Reset();

			this.Name = StiWindowHelper.GetName(this);
			StiSettings.Load();

			this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", false);
			this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.Name, "ExportSettings", false);
			// The stored flag is inverted here: a stored true collapses the pages expander.
			// SaveSettings and LoadSettings use the flag without inversion.
			this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", false);

			this.checkBoxUsePageHeadersAndFooters.IsChecked = StiSettings.GetBool(this.Name, "UsePageHeadersAndFooters", false);
            this.checkBoxRemoveEmptySpaceAtBottom.IsChecked = StiSettings.GetBool(this.Name, "RemoveEmptySpaceAtBottom", StiOptions.Export.RichText.RemoveEmptySpaceAtBottom);
            this.checkBoxEmbeddedFonts.IsChecked = StiSettings.GetBool(this.Name, "EmbeddedFonts", false);
            // The default index is 4, the slot that the Resolution setter uses for 100.
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", 4);
			this.comboBoxImageQuality.Text = StiSettings.GetStr(this.Name, "ImageQuality", "75");

			// The stored value is an enum value rather than a list index. The loop below searches
			// for the item whose Tag matches it.
			int restrictEditing = StiSettings.GetInt(this.Name, "RestrictEditing", 1);
			int index = 0;
			foreach (ComboBoxItem item in this.documentSecurity.comboBoxRestrictEditing.Items)
			{
				// The Tag is a boxed enum, and unboxing it to int yields its underlying value for
				// the comparison.
				if (((int)item.Tag).Equals(restrictEditing)) break;
				index++;
			}
			// If no Tag matches, index ends up equal to Count and the first item (No) is selected.
			this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = index < this.documentSecurity.comboBoxRestrictEditing.Items.Count ? index : 0;
		}

		public void SaveSettings()
		{
            // Empty quality text is saved as "100", the same value the text-change handler uses
            // for invalid input.
            if (string.IsNullOrEmpty(comboBoxImageQuality.Text))
                comboBoxImageQuality.Text = "100";

            this.Name = StiWindowHelper.GetName(this);

            StiSettings.Load();

            // The restriction is stored as the Tag's integer value, which is the form
            // ResetSettings searches for.
            StiSettings.Set(this.Name, "RestrictEditing", (int)((ComboBoxItem)this.documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag);
			StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
			StiSettings.Set(this.Name, "ExportSettings", this.expanderExportSettings.IsExpanded);
			StiSettings.Set(this.Name, "PagesRanges", this.pagesRange.expander.IsExpanded);

			StiSettings.Set(this.Name, "UsePageHeadersAndFooters", this.checkBoxUsePageHeadersAndFooters.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "RemoveEmptySpaceAtBottom", this.checkBoxRemoveEmptySpaceAtBottom.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "EmbeddedFonts", this.checkBoxEmbeddedFonts.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedIndex);
			StiSettings.Set(this.Name, "ImageQuality", this.comboBoxImageQuality.Text);
			StiSettings.Set(this.Name, "ImageResolutionMode", this.comboBoxImageResolutionMode.SelectedIndex);
			StiSettings.Set(this.Name, "ImageFormat", this.comboBoxImageFormat.SelectedIndex);

			// Everything is written by a single Save after all keys are set. Load at the start
			// refreshes the store first.
			StiSettings.Save();
		}

		public void LoadSettings()
		{
			this.Name = StiWindowHelper.GetName(this);
			StiSettings.Load();

			this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.Name, "ExportSettings", false);
			this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.Name, "PagesRanges", false);

			// Each combo is first reset to index 0. A stored index that is out of range then
			// leaves the first item selected.
			this.comboBoxImageResolutionMode.SelectedIndex = 0;
			int index = StiSettings.GetInt(this.Name, "ImageResolutionMode", 0);
			if (index < this.comboBoxImageResolutionMode.Items.Count)
				this.comboBoxImageResolutionMode.SelectedIndex = index;

            this.comboBoxImageFormat.SelectedIndex = 0;
            index = StiSettings.GetInt(this.Name, "ImageFormat", 0);
            if (index < this.comboBoxImageFormat.Items.Count)
                this.comboBoxImageFormat.SelectedIndex = index;
		}
		#endregion

		/// <summary>
		/// The order in which the items are added fixes the indices used by the RestrictEditing
		/// setter. The Tags are what the getter and the stored settings use.
		/// </summary>
		private void Build()
		{
            var item2 = new StiComboBoxItem { Content = StiLocalization.Get("Buttons", "No").Replace("&", ""), Tag = StiWord2007RestrictEditing.No };
            this.documentSecurity.comboBoxRestrictEditing.Items.Add(item2);

            var item1 = new StiComboBoxItem { Content = StiLocalization.Get("Export", "ExceptEditableFields"), Tag = StiWord2007RestrictEditing.ExceptEditableFields };
            this.documentSecurity.comboBoxRestrictEditing.Items.Add(item1);

            var item = new StiComboBoxItem { Content = StiLocalization.Get("Buttons", "Yes").Replace("&", ""), Tag = StiWord2007RestrictEditing.Yes };
			this.documentSecurity.comboBoxRestrictEditing.Items.Add(item);

            // Yes is the initial choice until InitSettings, ResetSettings or the user changes it.
            this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 2;
		}
	}
}
