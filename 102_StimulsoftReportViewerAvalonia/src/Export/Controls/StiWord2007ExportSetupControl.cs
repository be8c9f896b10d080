/*
 * A document export options panel for the Avalonia viewer. It collects a page range, image
 * resolution and quality, three check boxes and document security choices, and turns them into a
 * StiWordExportSettings through GetExportSettings. The constructor loads the XAML, looks up the
 * named controls, fills the combo boxes, localizes and themes the labels, and then restores
 * earlier choices from StiSettings under a key equal to the class name. SaveSettings writes those
 * choices back under the same key. Both methods must agree on entry names and formats: resolution
 * is stored as a combo index, but quality is stored as a percent string.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiWord2007ExportSetupControl : UserControl
    {
        #region Class ExportType

        /// <summary>
        /// Pairs a StiWord2007RestrictEditing value with display text. ToString returns Text, so a
        /// list control that shows an instance displays that text.
        /// </summary>
        private class ExportType
        {
            #region Properties

            public StiWord2007RestrictEditing Type { get; }

            public string Text { get; }

            #endregion

            #region Methods.Override

            public override string ToString()
            {
                return Text;
            }

            #endregion

            public ExportType(StiWord2007RestrictEditing type, string text)
            {
                Type = type;
                Text = text;
            }
        }

        #endregion

        /// <summary>
        /// Created in code rather than from XAML and later hosted in the btDocumentSecurity flyout.
        /// RestrictEditing and the two password properties read its controls directly, so they hold
        /// values whether or not the flyout was ever opened.
        /// </summary>
        StiMsOfficeDocumentSecurityControl documentSecurity = new StiMsOfficeDocumentSecurityControl();
        /// <summary>
        /// Set in the constructor to the runtime type name. Every StiSettings entry read or written
        /// here is grouped under it.
        /// </summary>
        private string settingsName;

        /// <summary>
        /// Assigned by InitializeComponent from the named XAML elements. A field stays null if its
        /// element is not found.
        /// </summary>
        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal StackPanel panelImageResolution;
        internal TextBlock labelImageResolution;
        internal Image labelImageResolutionImageInfo;
        internal ComboBox comboBoxImageResolution;
        internal TextBlock labelImageResolutionDpi;
        internal StackPanel panelImageQuality;
        internal TextBlock labelImageQuality;
        internal Image labelImageQualityImageInfo;
        internal ComboBox comboBoxImageQuality;
        internal TextBlock labelImageQualityPercent;
        internal DropDownButton btDocumentSecurity;
        internal CheckBox checkBoxUsePageHeadersAndFooters;
        internal CheckBox checkBoxRemoveEmptySpaceAtBottom;
        internal CheckBox checkBoxOpenAfterExport;


        #region Properties

        public StiPagesRange PagesRange
        {
            get
            {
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
                // IsChecked is a nullable bool, so comparing it with true maps both unchecked and
                // indeterminate to false.
                return checkBoxOpenAfterExport.IsChecked == true;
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

        public bool OpenAfterExportVisible
        {
            get
            {
                return checkBoxOpenAfterExport.IsVisible;
            }
            set
            {
                checkBoxOpenAfterExport.IsVisible = value;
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
                // The combo items are the ints from the constructor's array, so the selected item
                // is the dpi value itself. With no selection the getter falls back to 100.
                object item = comboBoxImageResolution.SelectedItem;

                if (item is int)
                {
                    int value = (int)item;
                    return value;
                }

                return 100;
            }
            set
            {
                // Casting truncates, so 99.9 becomes 99, matches no case, and leaves the selection
                // unchanged. Each case index must follow the order of the array set in the
                // constructor: 10, 25, 50, 75, 100, 200, 300, 400, 500.
                switch ((int)value)
                {
                    case 10:
                        comboBoxImageResolution.SelectedIndex = 0;
                        break;

                    case 25:
                        comboBoxImageResolution.SelectedIndex = 1;
                        break;

                    case 50:
                        comboBoxImageResolution.SelectedIndex = 2;
                        break;

                    case 75:
                        comboBoxImageResolution.SelectedIndex = 3;
                        break;

                    case 100:
                        comboBoxImageResolution.SelectedIndex = 4;
                        break;

                    case 200:
                        comboBoxImageResolution.SelectedIndex = 5;
                        break;

                    case 300:
                        comboBoxImageResolution.SelectedIndex = 6;
                        break;

                    case 400:
                        comboBoxImageResolution.SelectedIndex = 7;
                        break;

                    case 500:
                        comboBoxImageResolution.SelectedIndex = 8;
                        break;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                object item = comboBoxImageQuality.SelectedItem;

                // Converts the selected percent to a fraction, for example 75 becomes 0.75. With
                // no selection the getter returns 1.
                if (item is int)
                {
                    int value = (int)item;
                    return value / 100f;
                }

                return 1;
            }
            set
            {
                // Turns the fraction back into a percent: 0.5 gives 50, which selects index 1. Any
                // value other than the four listed leaves the selection as it was.
                switch ((int)(value * 100))
                {
                    case 25:
                        comboBoxImageQuality.SelectedIndex = 0;
                        break;

                    case 50:
                        comboBoxImageQuality.SelectedIndex = 1;
                        break;

                    case 75:
                        comboBoxImageQuality.SelectedIndex = 2;
                        break;

                    case 100:
                        comboBoxImageQuality.SelectedIndex = 3;
                        break;
                }
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return checkBoxUsePageHeadersAndFooters.IsChecked == true;
            }
            set
            {
                checkBoxUsePageHeadersAndFooters.IsChecked = value;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get => checkBoxRemoveEmptySpaceAtBottom.IsChecked == true;
            set => checkBoxRemoveEmptySpaceAtBottom.IsChecked = value;
        }

        public StiWord2007RestrictEditing RestrictEditing
        {
            get
            {
                // The enum value is taken from the Tag of the selected ComboBoxItem in the
                // security control. The constructor treats that Tag as an int.
                return (StiWord2007RestrictEditing)((ComboBoxItem)documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag;
            }

            set
            {
                // Assumes the security combo lists its items in the order No,
                // ExceptEditableFields, Yes.
                switch (value)
                {
                    case StiWord2007RestrictEditing.No:
                        documentSecurity.comboBoxRestrictEditing.SelectedIndex = 0;
                        break;

                    case StiWord2007RestrictEditing.ExceptEditableFields:
                        documentSecurity.comboBoxRestrictEditing.SelectedIndex = 1;
                        break;

                    case StiWord2007RestrictEditing.Yes:
                        documentSecurity.comboBoxRestrictEditing.SelectedIndex = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// The passwords pass straight through the text boxes, and SaveSettings does not store
        /// them.
        /// </summary>
        public string EncryptionPassword
        {
            get
            {
                return documentSecurity.textBoxEncryptionPassword.Text;
            }
            set
            {
                documentSecurity.textBoxEncryptionPassword.Text = value;
            }
        }

        public string ProtectionPassword
        {
            get
            {
                return documentSecurity.textBoxProtectionPassword.Text;
            }
            set
            {
                documentSecurity.textBoxProtectionPassword.Text = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Sends each label's text and its help text to the helper creators. The expander header
        /// swaps "&amp;" for "_" because Avalonia marks access keys with an underscore.
        /// </summary>
        public void Localize()
        {
            btDocumentSecurity.Content = StiLocalization.Get("Export", "DocumentSecurity");

            StiTextBlockInfoCreator.Do(panelImageResolution, labelImageResolution, labelImageResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
            StiTextBlockInfoCreator.Do(panelImageQuality, labelImageQuality, labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQuality"));

            StiCheckBoxInfoCreator.Do(checkBoxUsePageHeadersAndFooters, StiLocalization.Get("Export", "UsePageHeadersAndFooters"), null, StiLocalization.Get("HelpViewer", "UsePageHeadersAndFooters"));
            StiCheckBoxInfoCreator.Do(checkBoxRemoveEmptySpaceAtBottom, StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom"), null, StiLocalization.Get("HelpViewer", "RemoveEmptySpaceAtBottom"));
            StiCheckBoxInfoCreator.Do(checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
        }

        /// <summary>
        /// Gives the four plain labels the current theme's label colour. The shown code calls it
        /// only from the constructor.
        /// </summary>
        private void DoTheming()
        {
            labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Returns a new service instance on each call.
        /// </summary>
        public StiExportService GetExportService()
        {
            return new StiWordExportService();
        }

        public StiWordExportSettings GetExportSettings()
        {
            // Each property reads the live control state, so the defaults of 100 dpi and quality 1
            // apply when a combo has no selection.
            var result = new StiWordExportSettings();
            result.PageRange = this.PagesRange;
            result.UsePageHeadersAndFooters = this.UsePageHeadersAndFooters;
            result.ImageQuality = this.ImageQuality;
            result.ImageResolution = this.Resolution;
            result.RemoveEmptySpaceAtBottom = this.RemoveEmptySpaceAtBottom;
            result.RestrictEditing = this.RestrictEditing;
            result.EncryptionPassword = this.EncryptionPassword;
            result.ProtectionPassword = this.ProtectionPassword;

            return result;
        }

        public void SaveSettings()
        {
            // Forces a selection of 25 percent when none exists, so the ImageQuality entry below
            // is always written.
            if (comboBoxImageQuality.SelectedIndex == -1)
            {
                comboBoxImageQuality.SelectedIndex = 0;
            }

            StiSettings.Load();
            // Restrict editing is saved as its integer Tag, and resolution is saved as a combo
            // index, not a dpi value. The constructor reads both back in the same form.
            StiSettings.Set(settingsName, "RestrictEditing", (int)((ComboBoxItem)documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag, false);
            StiSettings.Set(settingsName, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(settingsName, "ExportSettings", expanderExportSettings.IsExpanded);
            StiSettings.Set(settingsName, "PagesRanges", pagesRange.expander.IsExpanded);
            StiSettings.Set(settingsName, "UsePageHeadersAndFooters", checkBoxUsePageHeadersAndFooters.IsChecked == true);
            StiSettings.Set(settingsName, "RemoveEmptySpaceAtBottom", checkBoxRemoveEmptySpaceAtBottom.IsChecked == true);
            StiSettings.Set(settingsName, "ImageResolution", comboBoxImageResolution.SelectedIndex, false);

            // Quality is saved as a percent string such as "75". The constructor parses it and
            // divides by 100 before using the ImageQuality setter.
            object item = comboBoxImageQuality.SelectedItem;
            if (item is int)
            {
                int value = (int)item;
                StiSettings.Set(settingsName, "ImageQuality", value.ToString());
            }

            StiSettings.Save();
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because it assigns the control fields used below.
        /// Each ItemsSource is set before its SelectedIndex, and the defaults of index 4 (100 dpi)
        /// and index 2 (75 percent) hold until stored values replace them.
        /// </summary>
        public StiWord2007ExportSetupControl()
        {
            this.InitializeComponent();
            this.settingsName = this.GetType().Name;

            comboBoxImageResolution.ItemsSource = new int[] { 10, 25, 50, 75, 100, 200, 300, 400, 500 };
            comboBoxImageResolution.SelectedIndex = 4;

            comboBoxImageQuality.ItemsSource = new int[] { 25, 50, 75, 100 };
            comboBoxImageQuality.SelectedIndex = 2;

            this.Localize();
            this.DoTheming();

            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", false);
            this.checkBoxUsePageHeadersAndFooters.IsChecked = StiSettings.GetBool(this.settingsName, "UsePageHeadersAndFooters", false);
            // When nothing is stored, the default comes from the global rich text export option
            // rather than a fixed false.
            this.checkBoxRemoveEmptySpaceAtBottom.IsChecked = StiSettings.GetBool(this.settingsName, "RemoveEmptySpaceAtBottom", StiOptions.Export.RichText.RemoveEmptySpaceAtBottom);
            // The stored value is an index into the resolution array, so the default of 4 selects
            // 100 dpi.
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.settingsName, "ImageResolution", 4, false);
            // The default "75" becomes 0.75, which the ImageQuality setter turns back into index
            // 2. If parsing fails, the index 2 chosen above stays.
            if (float.TryParse(StiSettings.GetStr(settingsName, "ImageQuality", "75"), out float imageQuality))
            {
                this.ImageQuality = imageQuality / 100;
            }

            // Finds the first item whose int Tag equals the stored value. For example, a stored 1
            // selects the item tagged 1, whatever its position in the list.
            int restrictEditing = StiSettings.GetInt(this.settingsName, "RestrictEditing", 1, false);
            int index = 0;
            foreach (ComboBoxItem item in documentSecurity.comboBoxRestrictEditing.Items)
            {
                if (((int)item.Tag).Equals(restrictEditing)) break;
                index++;
            }

            // If no Tag matched, index has reached Items.Count and the selection falls back to the
            // first item.
            documentSecurity.comboBoxRestrictEditing.SelectedIndex = index < documentSecurity.comboBoxRestrictEditing.Items.Count ? index : 0;

            // The security panel opens below the button, aligned to its left edge.
            btDocumentSecurity.Flyout = new Flyout
            {
                Placement = PlacementMode.BottomEdgeAlignedLeft,
                Content = documentSecurity
            };
        }

        /// <summary>
        /// Always loads the XAML before looking up the controls.
        /// </summary>
        private void InitializeComponent()
        {
            InitializeComponent(true);
        }

        /// <summary>
        /// Passing false skips XAML loading and only looks up the named controls again. When no
        /// name scope exists, every field becomes null.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            var nameScope = this.FindNameScope();
            pagesRange = nameScope?.Find<StiPagesRangeControl>("pagesRange");
            expanderExportSettings = nameScope?.Find<Expander>("expanderExportSettings");
            panelImageResolution = nameScope?.Find<StackPanel>("panelImageResolution");
            labelImageResolution = nameScope?.Find<TextBlock>("labelImageResolution");
            labelImageResolutionImageInfo = nameScope?.Find<Image>("labelImageResolutionImageInfo");
            comboBoxImageResolution = nameScope?.Find<ComboBox>("comboBoxImageResolution");
            labelImageResolutionDpi = nameScope?.Find<TextBlock>("labelImageResolutionDpi");
            panelImageQuality = nameScope?.Find<StackPanel>("panelImageQuality");
            labelImageQuality = nameScope?.Find<TextBlock>("labelImageQuality");
            labelImageQualityImageInfo = nameScope?.Find<Image>("labelImageQualityImageInfo");
            comboBoxImageQuality = nameScope?.Find<ComboBox>("comboBoxImageQuality");
            labelImageQualityPercent = nameScope?.Find<TextBlock>("labelImageQualityPercent");
            btDocumentSecurity = nameScope?.Find<DropDownButton>("btDocumentSecurity");
            checkBoxUsePageHeadersAndFooters = nameScope?.Find<CheckBox>("checkBoxUsePageHeadersAndFooters");
            checkBoxRemoveEmptySpaceAtBottom = nameScope?.Find<CheckBox>("checkBoxRemoveEmptySpaceAtBottom");
            checkBoxOpenAfterExport = nameScope?.Find<CheckBox>("checkBoxOpenAfterExport");
        }
    }
}
