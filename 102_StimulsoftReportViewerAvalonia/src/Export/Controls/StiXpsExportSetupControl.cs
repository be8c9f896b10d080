/*
 * A setup panel that collects page range, image resolution, image quality and open-after-export
 * choices, and turns them into settings for an XPS or PowerPoint export. The constructor loads the
 * XAML, binds the named controls to fields, localizes and themes the labels, and fills the two
 * combo boxes. It then restores saved choices from StiSettings under a key made from the type
 * name. GetExportSettings reads the current control state through the properties. SaveSettings
 * writes the choices back under the same key.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Utilities;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Drawing;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiXpsExportSetupControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Only Xps and PowerPoint are handled by GetExportSettings; any other value makes it throw
        /// NotSupportedException.
        /// </summary>
        public StiExportFormat ExportFormat { get; set; } = StiExportFormat.Xps;

        public StiPagesRange PagesRange
        {
            get 
            { 
                return this.pagesRange.GetPagesRange(); 
            }
        }

        public bool OpenAfterExport
        {
            get 
            { 
                return this.checkBoxOpenAfterExport.IsChecked == true; 
            }
        }

        public float Resolution
        {
            set
            {
                // The value is truncated to int and matched to an index in the resolution list set
                // in the constructor. For example, 75.9 becomes 75 and selects index 3. A value
                // not in the list, such as 150, leaves the current selection unchanged.
                switch ((int)value)
                {
                    case 10:
                        this.comboBoxImageResolution.SelectedIndex = 0;
                        return;
                    case 25:
                        this.comboBoxImageResolution.SelectedIndex = 1;
                        return;
                    case 50:
                        this.comboBoxImageResolution.SelectedIndex = 2;
                        return;
                    case 75:
                        this.comboBoxImageResolution.SelectedIndex = 3;
                        return; 
                    case 100:
                        this.comboBoxImageResolution.SelectedIndex = 4;
                        return;
                    case 200:
                        this.comboBoxImageResolution.SelectedIndex = 5;
                        return;
                    case 300:
                        this.comboBoxImageResolution.SelectedIndex = 6;
                        return;
                    case 400:
                        this.comboBoxImageResolution.SelectedIndex = 7;
                        return;
                    case 500:
                        this.comboBoxImageResolution.SelectedIndex = 8;
                        return;
                }
            }
            get
            {              
                // SelectedItem holds the boxed float from ItemsSource. When nothing is selected
                // the getter falls back to 100 dpi.
                if (this.comboBoxImageResolution.SelectedItem is float)
                    return (float)this.comboBoxImageResolution.SelectedItem;

                return 100;
            }
        }

        public float ImageQuality
        {
            set
            {
                // The 0..1 fraction is scaled to a percent and truncated before matching, so 0.5
                // becomes 50 and selects index 1. Percents other than 25, 50, 75 and 100 are
                // ignored.
                switch((int)(value * 100))
                {
                    case 25:
                        this.comboBoxImageQuality.SelectedIndex = 0;
                        return;
                    case 50:
                        this.comboBoxImageQuality.SelectedIndex = 1;
                        return;
                    case 75:
                        this.comboBoxImageQuality.SelectedIndex = 2;
                        return;
                    case 100:
                        this.comboBoxImageQuality.SelectedIndex = 3;
                        return;
                }
            }
            get
            {
                // The list holds int percents, so 50 is returned as 0.5f. When nothing is selected
                // the getter returns 0.75.
                if (this.comboBoxImageQuality.SelectedItem is int)
                    return (int)this.comboBoxImageQuality.SelectedItem/100f;

                return 0.75f;
            }
        }
        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.checkBoxExportRtfTextAsImage.IsChecked == true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Binds each field to the control with the same name in the loaded XAML. If no name scope
        /// is found, every field stays null.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.pagesRange = nameScope.Find<StiPagesRangeControl>("pagesRange");
                this.expanderExportSettings = nameScope.Find<global::Avalonia.Controls.Expander>("expanderExportSettings");
                this.panelImageResolution = nameScope.Find<global::Avalonia.Controls.StackPanel>("panelImageResolution");
                this.labelImageResolution = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelImageResolution");
                this.labelImageResolutionImageInfo = nameScope.Find<global::Avalonia.Controls.Image>("labelImageResolutionImageInfo");
                this.comboBoxImageResolution = nameScope.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageResolution");
                this.labelImageResolutionDpi = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelImageResolutionDpi");
                this.panelImageQuality = nameScope.Find<global::Avalonia.Controls.StackPanel>("panelImageQuality");
                this.labelImageQuality = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelImageQuality");
                this.labelImageQualityImageInfo = nameScope.Find<global::Avalonia.Controls.Image>("labelImageQualityImageInfo");
                this.comboBoxImageQuality = nameScope.Find<global::Avalonia.Controls.ComboBox>("comboBoxImageQuality");
                this.labelImageQualityPercent = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelImageQualityPercent");
                this.checkBoxExportRtfTextAsImage = nameScope.Find<global::Avalonia.Controls.CheckBox>("checkBoxExportRtfTextAsImage");
                this.checkBoxOpenAfterExport = nameScope.Find<global::Avalonia.Controls.CheckBox>("checkBoxOpenAfterExport");
            }
        }

        /// <summary>
        /// Reads StiAvaloniaTheme.Current when called, so a later theme change shows only if this
        /// runs again.
        /// </summary>
        private void DoTheming()
        {
            this.labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// The info creators set each label or check box text and attach the help text. The
        /// expander header has its ampersand replaced with an underscore, which is the access key
        /// marker Avalonia uses.
        /// </summary>
        public void Localize()
        {
            StiTextBlockInfoCreator.Do(this.panelImageResolution, this.labelImageResolution, this.labelImageResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
            StiTextBlockInfoCreator.Do(this.panelImageQuality, this.labelImageQuality, this.labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQuality"));
            StiCheckBoxInfoCreator.Do(this.checkBoxExportRtfTextAsImage, StiLocalization.Get("Export", "ExportRtfTextAsImage"), null, StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage"));
            StiCheckBoxInfoCreator.Do(this.checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            // Settings
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
        }

        /// <summary>
        /// Properties are read at call time, so this reflects the controls' current state. The
        /// PowerPoint settings carry no ExportRtfTextAsImage value.
        /// </summary>
        public StiPageRangeExportSettings GetExportSettings()
        {
            if (this.ExportFormat == StiExportFormat.Xps) 
            {
                return new StiXpsExportSettings 
                {
                    PageRange = this.PagesRange, 
                    ImageQuality = this.ImageQuality, 
                    ImageResolution = this.Resolution,
                    ExportRtfTextAsImage= this.ExportRtfTextAsImage 
                };
            }
            if (this.ExportFormat == StiExportFormat.PowerPoint) 
            {
                return new StiPowerPointExportSettings
                { 
                    PageRange = this.PagesRange, 
                    ImageResolution = this.Resolution, 
                    ImageQuality = this.ImageQuality 
                };
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Load is called before the values are set and Save after. Resolution is stored as a combo
        /// index, but quality is stored as a percent string; the constructor reads each back in
        /// that same form.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(this.settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.settingsName, "PagesRanges", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.settingsName, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked == true);
            StiSettings.Set(this.settingsName, "ImageResolution", this.comboBoxImageResolution.SelectedIndex);
            // Quality is written only when an int item is selected; otherwise no ImageQuality
            // entry is set.
            if (this.comboBoxImageQuality.SelectedItem is int)
                StiSettings.Set(this.settingsName, "ImageQuality", ((int)this.comboBoxImageQuality.SelectedItem).ToString());

            StiSettings.Save();            
        }

        /// <summary>
        /// InitializeComponent must run first, because everything after it uses the bound fields.
        /// </summary>
        public StiXpsExportSetupControl()
        {
            InitializeComponent();

            // Settings are grouped under the runtime type name, so a derived control stores its
            // choices under its own name.
            this.settingsName = this.GetType().Name;
            
            Localize();
            DoTheming();

            // Export Settings
            this.comboBoxImageResolution.ItemsSource = new [] { 10f, 25f, 50f, 75f, 100f, 200f, 300f, 400f, 500f };
            // The default is index 4, which is 100 dpi; a saved index replaces it below.
            this.comboBoxImageResolution.SelectedIndex = 4;
            this.comboBoxImageQuality.ItemsSource =  new[] { 25, 50, 75, 100 };
            // The default is index 2, which is 75 percent.
            this.comboBoxImageQuality.SelectedIndex = 2;

            StiSettings.Load();

            #region Process const properties                
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            // The stored flag is inverted when it is read, so a stored false, or a missing entry,
            // leaves the pages range expander open.
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.settingsName, "PagesRanges", false);
            // This is set to true on every construction. The ExportRtfTextAsImage value written by
            // SaveSettings is not read back here.
            this.checkBoxExportRtfTextAsImage.IsChecked = true;
            #endregion
            #region Process user properties
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.settingsName, "ImageResolution", 4);
            // The stored percent string, "75" by default, is parsed and turned into a fraction for
            // the ImageQuality setter, which selects index 2. If parsing fails, the default
            // selection stays.
            if (float.TryParse(StiSettings.GetStr(this.settingsName, "ImageQuality", "75"), out float val))
                ImageQuality = val / 100f;
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// The control fields are assigned by name lookup in InitializeComponent, not by the XAML
        /// compiler.
        /// </summary>
        internal global::Stimulsoft.Report.Viewer.Avalonia.Export.Controls.StiPagesRangeControl pagesRange;
        internal global::Avalonia.Controls.Expander expanderExportSettings;
        internal global::Avalonia.Controls.StackPanel panelImageResolution;
        internal global::Avalonia.Controls.TextBlock labelImageResolution;
        internal global::Avalonia.Controls.Image labelImageResolutionImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxImageResolution;
        internal global::Avalonia.Controls.TextBlock labelImageResolutionDpi;
        internal global::Avalonia.Controls.StackPanel panelImageQuality;
        internal global::Avalonia.Controls.TextBlock labelImageQuality;
        internal global::Avalonia.Controls.Image labelImageQualityImageInfo;
        internal global::Avalonia.Controls.ComboBox comboBoxImageQuality;
        internal global::Avalonia.Controls.TextBlock labelImageQualityPercent;
        internal global::Avalonia.Controls.CheckBox checkBoxExportRtfTextAsImage;
        internal global::Avalonia.Controls.CheckBox checkBoxOpenAfterExport;
        /// <summary>
        /// This is the section key for every StiSettings read and write in this class, set from
        /// GetType().Name.
        /// </summary>
        private string settingsName;
        #endregion
    }
}
