/*
 * Lets the user choose PowerPoint export options: page range, image resolution and its mode, image
 * quality, an encryption password, RTF-as-image and open-after-export. The constructor loads the
 * XAML and binds named elements to fields, then localizes and themes the labels. It then fills the
 * resolution and quality lists and restores earlier choices from StiSettings, which are stored
 * under the class name. The properties translate between combo box indexes or items and export
 * values, falling back to defaults when nothing matches. GetExportSettings reads them into a
 * StiPowerPointExportSettings object, and SaveSettings writes the UI state back.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls;

public class StiPptExportSetupControl : UserControl
{
    #region Fields
    /// <summary>
    /// Section key for StiSettings, taken from the runtime type name in the constructor, so load
    /// and save use the same section.
    /// </summary>
    private string settingsName;
    internal Expander expanderExportSettings;
    internal StackPanel panelImageResolutionMode;
    internal TextBlock labelImageResolutionMode;
    internal Image labelImageResolutionModeImageInfo;
    internal ComboBox comboBoxImageResolutionMode;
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
    internal StackPanel panelEncryptionPassword;
    internal TextBlock labelEncryptionPassword;
    internal Image labelEncryptionPasswordImageInfo;
    internal TextBox textBoxEncryptionPassword;
    internal CheckBox checkBoxExportRtfTextAsImage;
    internal CheckBox checkBoxOpenAfterExport;
    #endregion

    #region Properties
    internal StiPagesRangeControl pagesRange;
    /// <summary>
    /// Rebuilt from the pages range control on every read, so it reflects the user's current input.
    /// </summary>
    public StiPagesRange PagesRange
    {
        get
        {
            return pagesRange.GetPagesRange();
        }
    }

    public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

    public string EncryptionPassword => textBoxEncryptionPassword.Text;

    /// <summary>
    /// Items are the boxed floats from the list set in the constructor. With no selection
    /// SelectedItem is null and the getter falls back to 100.
    /// </summary>
    public float Resolution
    {
        get
        {
            var value = comboBoxImageResolution.SelectedItem;
            if (value is float) return (float)value;
            return 100;
        }
        set
        {
            // The value is truncated to int and matched against that list's order. For example,
            // 99.9 becomes 99, which matches no case, so the current selection stays unchanged.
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

    /// <summary>
    /// The combo box holds whole percents as ints, and the getter turns them into a fraction, so 50
    /// gives 0.5. With no selection it returns 0.75.
    /// </summary>
    public float ImageQuality
    {
        get
        {
            var value = comboBoxImageQuality.SelectedItem;
            if (value is int) return (int)value / 100f;
            return 0.75f;
        }
        set
        {
            // The setter multiplies by 100 and truncates, so 0.75 maps to 75 and index 2. A value
            // with no matching case leaves the selection as it was.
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

    public bool ExportRtfTextAsImage => checkBoxExportRtfTextAsImage.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Indexes follow the order in which Localize adds the items. No selection (-1) or any other
    /// index reads as Exactly.
    /// </summary>
    public StiImageResolutionMode ImageResolutionMode
    {
        get
        {
            switch (comboBoxImageResolutionMode.SelectedIndex)
            {
                case 0:
                    return StiImageResolutionMode.Auto;

                case 1:
                    return StiImageResolutionMode.Exactly;

                case 2:
                    return StiImageResolutionMode.NoMoreThan;
            }
            return StiImageResolutionMode.Exactly;
        }
        set
        {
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

    #region Methods
    /// <summary>
    /// Only the plain text labels get the theme's label foreground; check boxes and combo boxes
    /// keep their own styling.
    /// </summary>
    private void DoTheming()
    {
        labelImageResolutionMode.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelImageResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelEncryptionPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
    }

    /// <summary>
    /// Sets label text and info hints through the creator helpers, and then rebuilds the mode list.
    /// </summary>
    public void Localize()
    {
        StiTextBlockInfoCreator.Do(panelImageResolutionMode, labelImageResolutionMode, labelImageResolutionModeImageInfo, StiLocalization.Get("Export", "ImageResolutionMode"), null, "");
        StiTextBlockInfoCreator.Do(panelEncryptionPassword, labelEncryptionPassword, labelEncryptionPasswordImageInfo, StiLocalization.Get("ReportInfo", "EncryptWithPassword"), null, StiLocalization.Get("HelpViewer", "UserPassword"));
        StiTextBlockInfoCreator.Do(panelImageResolution, labelImageResolution, labelImageResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
        StiTextBlockInfoCreator.Do(panelImageQuality, labelImageQuality, labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQuality"));

        StiCheckBoxInfoCreator.Do(checkBoxExportRtfTextAsImage, StiLocalization.Get("Export", "ExportRtfTextAsImage"), null, StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage"));
        StiCheckBoxInfoCreator.Do(checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

        // Clearing and refilling the list resets the selection, so index 1 (Exactly) is reapplied
        // afterwards. Calling this method again discards any mode restored from settings.
        comboBoxImageResolutionMode.BeginInit();
        comboBoxImageResolutionMode.Items.Clear();
        comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Auto"));
        comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Exactly"));
        comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "NoMoreThan"));
        comboBoxImageResolutionMode.EndInit();
        comboBoxImageResolutionMode.SelectedIndex = 1;

        // The ampersand in the localized text becomes Avalonia's underscore access-key marker.
        expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
    }

    /// <summary>
    /// Copies five values as they stand at call time; OpenAfterExport and ExportRtfTextAsImage are
    /// read separately through their own properties.
    /// </summary>
    public StiPowerPointExportSettings GetExportSettings()
    {
        var settings = new StiPowerPointExportSettings();
        settings.PageRange = this.PagesRange;
        settings.ImageResolution = this.Resolution;
        settings.ImageQuality = this.ImageQuality;
        settings.EncryptionPassword = this.EncryptionPassword;
        settings.ImageResolutionMode = this.ImageResolutionMode;

        return settings;
    }

    public void SaveSettings()
    {
        // The store is loaded before these values are written, and Save then persists them.
        StiSettings.Load();

        StiSettings.Set(settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
        StiSettings.Set(settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
        StiSettings.Set(settingsName, "PagesRanges", this.pagesRange.expander.IsExpanded);
        StiSettings.Set(settingsName, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked.GetValueOrDefault());
        // Resolution and mode are stored as indexes, so changing the order of the resolution list
        // or the mode items changes what saved values mean.
        StiSettings.Set(settingsName, "ImageResolution", comboBoxImageResolution.SelectedIndex, false);
        StiSettings.Set(settingsName, "ImageResolutionMode", comboBoxImageResolutionMode.SelectedIndex, false);
        // Quality is stored as its percent text. With no selection the key is not written, and the
        // earlier stored value remains.
        var value = comboBoxImageQuality.SelectedItem;
        if (value is int) StiSettings.Set(settingsName, "ImageQuality", ((int)value).ToString());

        StiSettings.Save();
    }

    public StiPptExportSetupControl()
    {
        // Must run first, because every field used below is assigned from the XAML name scope.
        // This parameterless call binds to the private overload, since C# prefers a method that
        // needs no default arguments.
        InitializeComponent();
        settingsName = this.GetType().Name;

        // Localize runs before settings are restored because it resets the mode selection to
        // Exactly.
        this.Localize();
        this.DoTheming();

        //Set settings
        comboBoxImageResolution.ItemsSource = new List<float>(new float[] { 10, 25, 50, 75, 100, 200, 300, 400, 500 });
        // Index 4 of the list above is 100.
        comboBoxImageResolution.SelectedIndex = 4;	//default setting for resolution - 100%

        comboBoxImageQuality.ItemsSource = new List<int>(new int[] { 25, 50, 75, 100 });
        // Index 2 of the list above is 75.
        comboBoxImageQuality.SelectedIndex = 2;		//default setting of quality - 75%

        //Initialize comboboxes
        StiSettings.Load();
        checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(settingsName, "OpenAfterExport", false);
        expanderExportSettings.IsExpanded = StiSettings.GetBool(settingsName, "ExportSettings", false);
        pagesRange.expander.IsExpanded = !StiSettings.GetBool(settingsName, "PagesRanges", false);
        // The saved index is applied directly; the default of 1 is Exactly.
        comboBoxImageResolutionMode.SelectedIndex = StiSettings.GetInt(settingsName, "ImageResolutionMode", 1, false);
        // Always checked on open; the saved value is not read back here.
        checkBoxExportRtfTextAsImage.IsChecked = true;
        // Runs after the ItemsSource is set so that the stored index has items to select; the
        // default of 4 is 100.
        comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(settingsName, "ImageResolution", 4, false);
        // If the stored text does not parse, the 75 percent selection made above stays in place.
        float imageQuality;
        // Quality is stored as a percent string such as "75"; the ImageQuality setter expects a
        // fraction, so the stored percent is divided by 100 before it is applied.
        if (float.TryParse(StiSettings.GetStr(settingsName, "ImageQuality", "75"), out imageQuality))
            this.ImageQuality= imageQuality / 100f;
    }

    /// <summary>
    /// Loads the XAML, then resolves each named element through the control's name scope. If no
    /// scope is found, the fields keep their current values.
    /// </summary>
    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
        var nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            pagesRange = nameScope.Find<StiPagesRangeControl>("pagesRange");
            expanderExportSettings = nameScope.Find<Expander>("expanderExportSettings");
            panelImageResolutionMode = nameScope.Find<StackPanel>("panelImageResolutionMode");
            labelImageResolutionMode = nameScope.Find<TextBlock>("labelImageResolutionMode");
            labelImageResolutionModeImageInfo = nameScope.Find<Image>("labelImageResolutionModeImageInfo");
            comboBoxImageResolutionMode = nameScope.Find<ComboBox>("comboBoxImageResolutionMode");
            panelImageResolution = nameScope.Find<StackPanel>("panelImageResolution");
            labelImageResolution = nameScope.Find<TextBlock>("labelImageResolution");
            labelImageResolutionImageInfo = nameScope.Find<Image>("labelImageResolutionImageInfo");
            comboBoxImageResolution = nameScope.Find<ComboBox>("comboBoxImageResolution");
            labelImageResolutionDpi = nameScope.Find<TextBlock>("labelImageResolutionDpi");
            panelImageQuality = nameScope.Find<StackPanel>("panelImageQuality");
            labelImageQuality = nameScope.Find<TextBlock>("labelImageQuality");
            labelImageQualityImageInfo = nameScope.Find<Image>("labelImageQualityImageInfo");
            comboBoxImageQuality = nameScope.Find<ComboBox>("comboBoxImageQuality");
            labelImageQualityPercent = nameScope.Find<TextBlock>("labelImageQualityPercent");
            panelEncryptionPassword = nameScope.Find<StackPanel>("panelEncryptionPassword");
            labelEncryptionPassword = nameScope.Find<TextBlock>("labelEncryptionPassword");
            labelEncryptionPasswordImageInfo = nameScope.Find<Image>("labelEncryptionPasswordImageInfo");
            textBoxEncryptionPassword = nameScope.Find<TextBox>("textBoxEncryptionPassword");
            checkBoxExportRtfTextAsImage = nameScope.Find<CheckBox>("checkBoxExportRtfTextAsImage");
            checkBoxOpenAfterExport = nameScope.Find<CheckBox>("checkBoxOpenAfterExport");
        }
    }

    /// <summary>
    /// Public variant that can skip reloading the XAML. Each lookup uses the null-conditional
    /// operator, so a missing scope sets every field to null.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
            AvaloniaXamlLoader.Load(this);
        pagesRange = this.FindNameScope()?.Find<StiPagesRangeControl>("pagesRange");
        expanderExportSettings = this.FindNameScope()?.Find<Expander>("expanderExportSettings");
        panelImageResolutionMode = this.FindNameScope()?.Find<StackPanel>("panelImageResolutionMode");
        labelImageResolutionMode = this.FindNameScope()?.Find<TextBlock>("labelImageResolutionMode");
        labelImageResolutionModeImageInfo = this.FindNameScope()?.Find<Image>("labelImageResolutionModeImageInfo");
        comboBoxImageResolutionMode = this.FindNameScope()?.Find<ComboBox>("comboBoxImageResolutionMode");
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
        panelEncryptionPassword = this.FindNameScope()?.Find<StackPanel>("panelEncryptionPassword");
        labelEncryptionPassword = this.FindNameScope()?.Find<TextBlock>("labelEncryptionPassword");
        labelEncryptionPasswordImageInfo = this.FindNameScope()?.Find<Image>("labelEncryptionPasswordImageInfo");
        textBoxEncryptionPassword = this.FindNameScope()?.Find<TextBox>("textBoxEncryptionPassword");
        checkBoxExportRtfTextAsImage = this.FindNameScope()?.Find<CheckBox>("checkBoxExportRtfTextAsImage");
        checkBoxOpenAfterExport = this.FindNameScope()?.Find<CheckBox>("checkBoxOpenAfterExport");
    }
    #endregion
}
