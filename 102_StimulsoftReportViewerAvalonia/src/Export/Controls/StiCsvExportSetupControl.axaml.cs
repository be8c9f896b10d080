using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls;

/// <summary>
/// Interaction logic for StiCsvExportSetupControl.xaml
/// </summary>
public class StiCsvExportSetupControl : UserControl
{
    #region Fields
    private string settingsName = null;
    #endregion

    public StiCsvExportSetupControl()
    {
        // The named controls are looked up here; every step below relies on them being found.
        this.InitializeComponent();
        // The type name keys every saved setting, so renaming the class loses earlier choices.
        this.settingsName = GetType().Name;
        this.Localize();
        this.DoTheming();

        // This overwrites the comma set in XAML; it must run before the saved setting is read so
        // it serves as that read's default.
        this.textBoxSeparator.Text = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        var encodingNames = StiEncodingHelper.GetEncodingNames();
        comboBoxEncoding.ItemsSource = encodingNames;

        // Each saved value falls back to what the control already holds, so the separator defaults
        // to the culture's list separator (a comma in en-US, a semicolon in de-DE) rather than the
        // XAML comma.
        textBoxSeparator.Text = StiSettings.GetStr(settingsName, "Separator", textBoxSeparator.Text);
        checkBoxSkipColumnHeaders.IsChecked = StiSettings.GetBool(settingsName, "SkipColumnHeaders", checkBoxSkipColumnHeaders.IsChecked.GetValueOrDefault());
        // The index maps to the three entries Localize puts in the combo box, so Localize must run
        // first and the order DataOnly, DataAndHeadersFooters, AllBands must not change.
        cbDataExportMode.SelectedIndex = StiSettings.GetInt(settingsName, "DataExportMode", 0);

        // The stored value is a position in the list from StiEncodingHelper.GetEncodingNames, not
        // an encoding name, so it only stays meaningful while that list keeps its order; an index
        // past the end falls back to the system default encoding by display name.
        int encodingIndex = StiSettings.GetInt(settingsName, "Encoding", 0);
        if (encodingIndex < encodingNames.Length)
            comboBoxEncoding.SelectedIndex = encodingIndex;
        else
            comboBoxEncoding.SelectedItem = Encoding.Default.EncodingName;
    }

    #region Properties
    public Encoding Encoding
    {
        // Throws when nothing is selected, since SelectedItem is then null.
        get => StiEncodingHelper.GetEncodingFromName(comboBoxEncoding.SelectedItem.ToString());
        set
        {
            comboBoxEncoding.SelectedItem = value.EncodingName;
        }
    }

    public string Separator
    {
        get => textBoxSeparator.Text;
        set
        {
            textBoxSeparator.Text = value;
        }
    }

    public bool SkipColumnHeaders
    {
        get => checkBoxSkipColumnHeaders.IsChecked.GetValueOrDefault();
        set
        {
            checkBoxSkipColumnHeaders.IsChecked = value;
        }
    }

    public int DataExportMode
    {
        get => cbDataExportMode.SelectedIndex;
    }
    #endregion

    #region Methods
    private void Localize()
    {
        StiTextBlockInfoCreator.Do(panelEncoding, labelEncoding, labelEncodingImageInfo,
            StiLocalization.Get("Export", "Encoding"),
            null,
            StiLocalization.Get("HelpViewer", "EncodingData"));

        StiTextBlockInfoCreator.Do(panelSeparator, labelSeparator, labelSeparatorImageInfo,
            StiLocalization.Get("Export", "Separator"),
            null,
            StiLocalization.Get("HelpViewer", "Separator"));

        StiTextBlockInfoCreator.Do(panelDataExportMode, labelDataExportMode, labelDataExportModeImageInfo,
            StiLocalization.Get("Export", "BandsFilter"),
            null,
            StiLocalization.Get("HelpViewer", "ExportMode"));

        StiCheckBoxInfoCreator.Do(checkBoxSkipColumnHeaders,
            StiLocalization.Get("Export", "SkipColumnHeaders"),
            null,
            StiLocalization.Get("HelpViewer", "SkipColumnHeaders"));

        cbDataExportMode.ItemsSource = new string[]
        {
            StiLocalization.Get("Export", "DataOnly"),
            StiLocalization.Get("Export", "DataAndHeadersFooters"),
            StiLocalization.Get("Export", "AllBands")
        };
    }

    private void DoTheming()
    {
        labelEncoding.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelSeparator.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        labelDataExportMode.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
    }

    /// <summary>
    /// Stores indexes, not names, matching how the constructor reads them back.
    /// </summary>
    internal void SaveSettings()
    {
        StiSettings.Set(settingsName, "Separator", textBoxSeparator.Text);
        StiSettings.Set(settingsName, "Encoding", comboBoxEncoding.SelectedIndex);
        StiSettings.Set(settingsName, "SkipColumnHeaders", checkBoxSkipColumnHeaders.IsChecked.GetValueOrDefault());
        StiSettings.Set(settingsName, "DataExportMode", cbDataExportMode.SelectedIndex);
    }
    #endregion

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);

        var nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            panelEncoding = nameScope.Find<StackPanel>("panelEncoding");
            labelEncoding = nameScope.Find<TextBlock>("labelEncoding");
            labelEncodingImageInfo = nameScope.Find<Image>("labelEncodingImageInfo");
            comboBoxEncoding = nameScope.Find<ComboBox>("comboBoxEncoding");
            panelSeparator = nameScope.Find<StackPanel>("panelSeparator");
            labelSeparator = nameScope.Find<TextBlock>("labelSeparator");
            labelSeparatorImageInfo = nameScope.Find<Image>("labelSeparatorImageInfo");
            textBoxSeparator = nameScope.Find<TextBox>("textBoxSeparator");
            panelDataExportMode = nameScope.Find<StackPanel>("panelDataExportMode");
            labelDataExportMode = nameScope.Find<TextBlock>("labelDataExportMode");
            labelDataExportModeImageInfo = nameScope.Find<Image>("labelDataExportModeImageInfo");
            cbDataExportMode = nameScope.Find<ComboBox>("cbDataExportMode");
            checkBoxSkipColumnHeaders = nameScope.Find<CheckBox>("checkBoxSkipColumnHeaders");
        }
    }

    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }

        panelEncoding = this.FindNameScope()?.Find<StackPanel>("panelEncoding");
        labelEncoding = this.FindNameScope()?.Find<TextBlock>("labelEncoding");
        labelEncodingImageInfo = this.FindNameScope()?.Find<Image>("labelEncodingImageInfo");
        comboBoxEncoding = this.FindNameScope()?.Find<ComboBox>("comboBoxEncoding");
        panelSeparator = this.FindNameScope()?.Find<StackPanel>("panelSeparator");
        labelSeparator = this.FindNameScope()?.Find<TextBlock>("labelSeparator");
        labelSeparatorImageInfo = this.FindNameScope()?.Find<Image>("labelSeparatorImageInfo");
        textBoxSeparator = this.FindNameScope()?.Find<TextBox>("textBoxSeparator");
        panelDataExportMode = this.FindNameScope()?.Find<StackPanel>("panelDataExportMode");
        labelDataExportMode = this.FindNameScope()?.Find<TextBlock>("labelDataExportMode");
        labelDataExportModeImageInfo = this.FindNameScope()?.Find<Image>("labelDataExportModeImageInfo");
        cbDataExportMode = this.FindNameScope()?.Find<ComboBox>("cbDataExportMode");
        checkBoxSkipColumnHeaders = this.FindNameScope()?.Find<CheckBox>("checkBoxSkipColumnHeaders");
    }

    internal StackPanel panelEncoding;
    internal TextBlock labelEncoding;
    internal Image labelEncodingImageInfo;
    internal ComboBox comboBoxEncoding;
    internal StackPanel panelSeparator;
    internal TextBlock labelSeparator;
    internal Image labelSeparatorImageInfo;
    internal TextBox textBoxSeparator;
    internal StackPanel panelDataExportMode;
    internal TextBlock labelDataExportMode;
    internal Image labelDataExportModeImageInfo;
    internal ComboBox cbDataExportMode;
    internal CheckBox checkBoxSkipColumnHeaders;
}
