using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    /// <summary>
    /// This is the settings panel for the OpenDocument text (Writer) export. The constructor restores the user's last
    /// choices, SaveSettings writes them back, and GetExportSettings turns the current selection
    /// into export settings.
    /// </summary>
    public class StiOdtExportSetupControl : UserControl
    {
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

        /// <summary>
        /// A check box in the indeterminate state counts as false.
        /// </summary>
        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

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

        public int Resolution
        {
            get
            {
                var res = comboBoxImageResolution.SelectedItem;
                // When nothing is selected, 100 dpi is reported.
                if (res is int) return (int)res;

                return 100;
            }
            set
            {
                // Values that are not in the list leave the current selection unchanged.
                switch (value)
                {
                    case 10:
                        comboBoxImageResolution.SelectedIndex = 0;
                        return;

                    case 25:
                        comboBoxImageResolution.SelectedIndex = 1;
                        return;

                    case 50:
                        comboBoxImageResolution.SelectedIndex = 2;
                        return;

                    case 75:
                        comboBoxImageResolution.SelectedIndex = 3;
                        return;

                    case 100:
                        comboBoxImageResolution.SelectedIndex = 4;
                        return;

                    case 200:
                        comboBoxImageResolution.SelectedIndex = 5;
                        return;

                    case 300:
                        comboBoxImageResolution.SelectedIndex = 6;
                        return;

                    case 400:
                        comboBoxImageResolution.SelectedIndex = 7;
                        return;

                    case 500:
                        comboBoxImageResolution.SelectedIndex = 8;
                        return;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                var res = comboBoxImageQuality.SelectedItem;
                // Items are whole percents, so 75 becomes 0.75. When nothing is selected, full
                // quality (1) is reported.
                if (res is int) return (int)res / 100f;

                return 1f;
            }
            set
            {
                // The float is truncated to a whole percent, for example 0.5 becomes 50. Values
                // that are not in the list leave the current selection unchanged.
                var percent = (int)(value * 100f);
                switch (percent)
                {
                    case 25:
                        comboBoxImageQuality.SelectedIndex = 0;
                        return;

                    case 50:
                        comboBoxImageQuality.SelectedIndex = 1;
                        return;

                    case 75:
                        comboBoxImageQuality.SelectedIndex = 2;
                        return;

                    case 100:
                        comboBoxImageQuality.SelectedIndex = 3;
                        return;
                }
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return checkBoxUsePageHeadersAndFooters.IsChecked.GetValueOrDefault();
            }
            set
            {
                checkBoxUsePageHeadersAndFooters.IsChecked = value;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return checkBoxRemoveEmptySpaceAtBottom.IsChecked.GetValueOrDefault();
            }
            set
            {
                checkBoxRemoveEmptySpaceAtBottom.IsChecked = value;
            }
        }

        #endregion

        #region Methods
        private void Localize()
        {
            StiTextBlockInfoCreator.Do(panelImageResolution, labelImageResolution, labelImageResolutionImageInfo,
                StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));

            StiTextBlockInfoCreator.Do(panelImageQuality, labelImageQuality, labelImageQualityImageInfo,
                StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQuality"));

            StiCheckBoxInfoCreator.Do(checkBoxUsePageHeadersAndFooters,
                StiLocalization.Get("Export", "UsePageHeadersAndFooters"), null, StiLocalization.Get("HelpViewer", "UsePageHeadersAndFooters"));

            StiCheckBoxInfoCreator.Do(checkBoxRemoveEmptySpaceAtBottom,
                StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom"), null, StiLocalization.Get("HelpViewer", "RemoveEmptySpaceAtBottom"));

            StiCheckBoxInfoCreator.Do(checkBoxOpenAfterExport,
                StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

            // In Avalonia, "_" marks an access key, so "&" access-key markers in localized text
            // are converted.
            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
        }

        private void DoTheming()
        {
            labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// This reads the controls at the moment of the call, so it reflects any changes made after
        /// construction.
        /// </summary>
        public StiOdtExportSettings GetExportSettings()
        {
            var settings = new StiOdtExportSettings
            {
                PageRange = PagesRange,
                UsePageHeadersAndFooters = UsePageHeadersAndFooters,
                ImageQuality = ImageQuality,
                ImageResolution = Resolution,
                RemoveEmptySpaceAtBottom = RemoveEmptySpaceAtBottom
            };
            return settings;
        }
        public void SaveSettings()
        {
            // When no quality is selected, the first entry (25) is forced so that a value is
            // always written under "ImageQuality".
            if (comboBoxImageQuality.SelectedIndex == -1)
                comboBoxImageQuality.SelectedIndex = 0;

            // The store is reloaded before the Set calls, and everything is written with a single
            // Save at the end.
            StiSettings.Load();
            StiSettings.Set(settingsName, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(settingsName, "ExportSettings", expanderExportSettings.IsExpanded);
            StiSettings.Set(settingsName, "PagesRanges", pagesRange.expander.IsExpanded);
            StiSettings.Set(settingsName, "UsePageHeadersAndFooters", checkBoxUsePageHeadersAndFooters.IsChecked.GetValueOrDefault());
            StiSettings.Set(settingsName, "RemoveEmptySpaceAtBottom", checkBoxRemoveEmptySpaceAtBottom.IsChecked.GetValueOrDefault());
            // Resolution is stored by list index, quality as the item value.
            StiSettings.Set(settingsName, "ImageResolution", comboBoxImageResolution.SelectedIndex);
            {
                var val = comboBoxImageQuality.SelectedItem;
                if (val is int) StiSettings.Set(settingsName, "ImageQuality", ((int)val).ToString());
            }
            StiSettings.Save();
        }

        #endregion

        #region Variables
        string settingsName = null;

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
        internal CheckBox checkBoxUsePageHeadersAndFooters;
        internal CheckBox checkBoxRemoveEmptySpaceAtBottom;
        internal CheckBox checkBoxOpenAfterExport;
        #endregion

        #region Methods
        public StiOdtExportSetupControl()
        {
            InitializeComponent();

            // The type name keys every remembered setting, so renaming the class starts over from
            // defaults.
            this.settingsName = this.GetType().Name;

            // The order of these values must match the indices in the Resolution setter and the
            // indices saved under "ImageResolution". Reordering the list would change what a
            // remembered index means.
            comboBoxImageResolution.ItemsSource = new int[] { 10, 25, 50, 75, 100, 200, 300, 400, 500 };
            comboBoxImageResolution.SelectedIndex = 4;         

            comboBoxImageQuality.ItemsSource = new int[] { 25, 50, 75, 100 };
            comboBoxImageQuality.SelectedIndex = 2;

            Localize();
            DoTheming();

            // Stored values override the defaults chosen above. A key with no stored value falls
            // back to the given default.
            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(settingsName, "OpenAfterExport");
            expanderExportSettings.IsExpanded = StiSettings.GetBool(settingsName, "ExportSettings");
            pagesRange.expander.IsExpanded = StiSettings.GetBool(settingsName, "PagesRanges");
            this.checkBoxUsePageHeadersAndFooters.IsChecked = StiSettings.GetBool(settingsName, "UsePageHeadersAndFooters");
            // When nothing has been stored yet, the space is removed, as the settings' default.
            this.checkBoxRemoveEmptySpaceAtBottom.IsChecked = StiSettings.GetBool(settingsName, "RemoveEmptySpaceAtBottom", true);
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(settingsName, "ImageResolution", 4); 
            // The quality is stored as a percent string, so it is divided by 100 and sent back
            // through the ImageQuality setter. For example, "75" becomes 0.75, which becomes 75
            // and selects index 2. A value that fails to parse, or that matches no list entry,
            // leaves the index 2 chosen earlier in the constructor.
            if (float.TryParse(StiSettings.GetStr(settingsName, "ImageQuality", "75"), out var result)) ImageQuality = result / 100f;
        }

        /// <summary>
        /// The constructor uses this overload. It loads the markup and then binds every named
        /// element, but only when a name scope exists.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var scope = this.FindNameScope();
            if (scope != null)
            {
                pagesRange = scope.Find<StiPagesRangeControl>("pagesRange");
                expanderExportSettings = scope.Find<Expander>("expanderExportSettings");
                panelImageResolution = scope.Find<StackPanel>("panelImageResolution");
                labelImageResolution = scope.Find<TextBlock>("labelImageResolution");
                labelImageResolutionImageInfo = scope.Find<Image>("labelImageResolutionImageInfo");
                comboBoxImageResolution = scope.Find<ComboBox>("comboBoxImageResolution");
                labelImageResolutionDpi = scope.Find<TextBlock>("labelImageResolutionDpi");
                panelImageQuality = scope.Find<StackPanel>("panelImageQuality");
                labelImageQuality = scope.Find<TextBlock>("labelImageQuality");
                labelImageQualityImageInfo = scope.Find<Image>("labelImageQualityImageInfo");
                comboBoxImageQuality = scope.Find<ComboBox>("comboBoxImageQuality");
                labelImageQualityPercent = scope.Find<TextBlock>("labelImageQualityPercent");
                checkBoxUsePageHeadersAndFooters = scope.Find<CheckBox>("checkBoxUsePageHeadersAndFooters");
                checkBoxRemoveEmptySpaceAtBottom = scope.Find<CheckBox>("checkBoxRemoveEmptySpaceAtBottom");
                checkBoxOpenAfterExport = scope.Find<CheckBox>("checkBoxOpenAfterExport");
            }
        }

        /// <summary>
        /// Passing false skips loading the markup and only re-binds the fields. Any element that
        /// cannot be found leaves its field null.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            pagesRange = this.FindNameScope()?.Find<StiPagesRangeControl>("pagesRange");
            expanderExportSettings = this.FindNameScope()?.Find<Expander>("expanderExportSettings");
            panelImageResolution = this.FindNameScope()?.Find<StackPanel>("panelImageResolution");
            labelImageResolution = this.FindNameScope()?.Find<TextBlock>("labelImageResolution");
            labelImageResolutionImageInfo = this.FindNameScope()?.Find<Image>("labelImageResolutionImageInfo");
            comboBoxImageResolution = this.FindNameScope()?.Find<ComboBox>("comboBoxImageResolution");
            labelImageResolutionDpi = this.FindNameScope()?.Find<TextBlock>("labelImageResolutionDpi");
            panelImageQuality = this.FindNameScope()?.Find<StackPanel>("panelImageQuality");
            labelImageQuality = this.FindNameScope()?.Find<TextBlock>("labelImageQuality");
            labelImageQualityImageInfo = this.FindNameScope()?.Find<Image>("labelImageQualityImageInfo");
            comboBoxImageQuality = this.FindNameScope()?.Find<ComboBox>("comboBoxImageQuality");
            labelImageQualityPercent = this.FindNameScope()?.Find<TextBlock>("labelImageQualityPercent");
            checkBoxUsePageHeadersAndFooters = this.FindNameScope()?.Find<CheckBox>("checkBoxUsePageHeadersAndFooters");
            checkBoxRemoveEmptySpaceAtBottom = this.FindNameScope()?.Find<CheckBox>("checkBoxRemoveEmptySpaceAtBottom");
            checkBoxOpenAfterExport = this.FindNameScope()?.Find<CheckBox>("checkBoxOpenAfterExport");
        }
        #endregion
    }
}
