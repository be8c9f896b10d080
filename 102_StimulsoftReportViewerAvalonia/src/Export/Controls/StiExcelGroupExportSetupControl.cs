/*
 * Builds the Excel export options panel of the Avalonia viewer and turns its selections into an
 * export service and a settings object. The constructor fills the format, resolution, quality and
 * data-mode lists, restores earlier choices from StiSettings under the class name, and wires
 * selection handlers that enable or hide dependent controls. The properties map combo indices and
 * check states to export enums and numbers in both directions. GetExportService and
 * GetExportSettings read the selected ExportInfo to pick the matching Excel variant. SaveSettings
 * writes the current choices back under the same keys the constructor reads.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls;

public partial class StiExcelGroupExportSetupControl : UserControl
{
    #region Fields
    /// <summary>
    /// Key prefix for the StiSettings reads and writes in SaveSettings and the constructor; it is
    /// set to the class name, so every instance shares one stored profile.
    /// </summary>
    private string settingsName;
    /// <summary>
    /// Security options live in this separate control, created with the field and later shown as
    /// the flyout of btDocumentSecurity; RestrictEditing and the password properties reach into its
    /// child controls.
    /// </summary>
    private StiMsOfficeDocumentSecurityControl documentSecurity = new StiMsOfficeDocumentSecurityControl();
    /// <summary>
    /// Starts as Excel2007; CheckState overwrites it on each type change, and the ExportFormat
    /// setter overwrites it directly.
    /// </summary>
    private StiExportFormat exportFormat = StiExportFormat.Excel2007;
    /// <summary>
    /// Stays null until the ExportFormat setter runs; the constructor prefers it over the saved
    /// type when it chooses the initial format.
    /// </summary>
    private StiExportFormat? forcedExportFormat = null;
    #endregion

    #region Properties
    public StiExportFormat ExportFormat
    {
        get
        { 
            return this.exportFormat; 
        }
        set 
        { 
            // Setting the format pins the control to it: the value is also stored as forced, the
            // matching list entry is selected, and the type combo is disabled so the user cannot
            // change it. If the format is not listed, SetTypeSelectedIndex falls back to the first
            // entry.
            this.exportFormat = value;
            this.forcedExportFormat = value;
            SetTypeSelectedIndex(this.exportFormat);
            this.comboBoxType.IsEnabled = false;
        }
    }

    public StiPagesRange PagesRange
    {
        // Reading and writing both delegate to the page-range child control.
        get { return this.pagesRange.GetPagesRange(); }
        set { this.pagesRange.SetPagesRange(value); }
    }

    public bool OpenAfterExport 
    { 
        get
        { 
            // IsChecked is nullable for three-state boxes, and a null state counts as unchecked.
            return this.checkBoxOpenAfterExport.IsChecked ?? false; 
        } 
    }

    public bool OpenAfterExportEnabled
    {
        get { return this.checkBoxOpenAfterExport.IsEnabled; }
        set { this.checkBoxOpenAfterExport.IsEnabled = value; }
    }

    public bool UseOnePageHeaderAndFooter
    {
        get
        { 
            return this.checkBoxUseOnePageHeaderAndFooter.IsChecked ?? false; 
        }
        set
        { 
            this.checkBoxUseOnePageHeaderAndFooter.IsChecked = value; 
        }
    }

    public StiDataExportMode DataExportMode
    {
        get
        {
            // Positions follow the order in which Localize adds the items. Index 3 and also -1,
            // when nothing is selected, fall to AllBands.
            switch (this.comboBoxDataExportMode.SelectedIndex)
            {
                case 0: 
                    return StiDataExportMode.Data;

                case 1:
                    return StiDataExportMode.DataAndHeaders;

                case 2:
                    return StiDataExportMode.DataAndHeadersFooters;

                default:
                    return StiDataExportMode.AllBands;
            }
        }
        set
        {
            // Any value other than the first three modes selects index 3, AllBands.
            switch (value)
            {
                case StiDataExportMode.Data:
                    this.comboBoxDataExportMode.SelectedIndex = 0;
                    break;

                case StiDataExportMode.DataAndHeaders:
                    this.comboBoxDataExportMode.SelectedIndex = 1;
                    break;

                case StiDataExportMode.DataAndHeadersFooters:
                    this.comboBoxDataExportMode.SelectedIndex = 2;
                    break;

                default:
                    this.comboBoxDataExportMode.SelectedIndex = 3;
                    break;
            }
        }
    }

    public bool ExportObjectFormatting
    {
        get
        {
            return this.checkBoxExportObjectFormatting.IsChecked ?? false;
        }
        set
        { 
            this.checkBoxExportObjectFormatting.IsChecked = value; 
        }
    }

    public bool ExportEachPageToSheet
    {
        get
        {
            return this.checkBoxExportEachPageToSheet.IsChecked ?? false;
        }
        set
        {
            this.checkBoxExportEachPageToSheet.IsChecked = value;
        }
    }

    public bool ExportPageBreaks
    {
        get
        {
            return this.checkBoxExportPageBreaks.IsChecked ?? false;
        }
        set
        {
            this.checkBoxExportPageBreaks.IsChecked = value;
        }
    }

    public float Resolution
    {
        get
        {
            // The items are the float values bound in the constructor, so the selected item is the
            // DPI value itself. With nothing selected, 100 is returned.
            var obj = this.comboBoxImageResolution.SelectedItem;
            if (obj is float f)
                return f;

            return 100;
        }
        set
        {
            // The value is truncated to int before matching, so 200.9 selects index 5 (200). A
            // value with no list entry, such as 150, leaves the current selection unchanged.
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
            // The items are integer percentages, so a selected 75 is returned as 0.75. No
            // selection yields 1.
            var obj = this.comboBoxImageQuality.SelectedItem;
            if (obj is int i)
                return i / 100f;

            return 1;
        }
        set
        {
            // The value is scaled to a percentage and truncated, so 0.5 becomes 50 and selects
            // index 1. Unlisted values such as 0.6 change nothing.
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

    public StiExcel2007RestrictEditing RestrictEditing
    {
        get
        {
            // Each restrict-editing item carries its enum value in Tag, so the value comes from
            // the tag rather than from the index.
            return (StiExcel2007RestrictEditing)((ComboBoxItem)this.documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag;
        }
        set
        {
            // The indices assume the items are ordered No, ExceptEditableFields, Yes. Any other
            // value leaves the selection as it is.
            switch (value)
            {
                case StiExcel2007RestrictEditing.No:
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 0;
                    break;

                case StiExcel2007RestrictEditing.ExceptEditableFields:
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 1;
                    break;

                case StiExcel2007RestrictEditing.Yes:
                    this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = 2;
                    break;
            }
        }
    }

    public string EncryptionPassword
    {
        get { return this.documentSecurity.textBoxEncryptionPassword.Text; }
        set { this.documentSecurity.textBoxEncryptionPassword.Text = value; }
    }

    public string ProtectionPassword
    {
        get { return this.documentSecurity.textBoxProtectionPassword.Text; }
        set { this.documentSecurity.textBoxProtectionPassword.Text = value; }
    }
    #endregion

    #region Methods
    public void Localize()
    {
        this.btDocumentSecurity.Content = StiLocalization.Get("Export", "DocumentSecurity");

        // Each call passes an option's panel, label and info image together with its caption and
        // its help text from the HelpViewer group.
        StiTextBlockInfoCreator.Do(this.panelDataExportMode, this.labelDataExportMode, this.labelDataExportModeImageInfo, StiLocalization.Get("Export", "BandsFilter"), null,
            StiLocalization.Get("HelpViewer", "ExportMode"));

        StiTextBlockInfoCreator.Do(this.panelType, this.labelType, this.labelTypeImageInfo, StiLocalization.Get("Export", "Type"), null, StiLocalization.Get("HelpViewer", "TypeExport"));

        StiTextBlockInfoCreator.Do(this.panelImageResolution, this.labelImageResolution, this.labelImageResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null,
            StiLocalization.Get("HelpViewer", "ImageResolution"));

        StiTextBlockInfoCreator.Do(this.panelImageQuality, this.labelImageQuality, this.labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null,
            StiLocalization.Get("HelpViewer", "ImageQuality"));

        StiCheckBoxInfoCreator.Do(this.checkBoxExportObjectFormatting, StiLocalization.Get("Export", "ExportObjectFormatting"), null, StiLocalization.Get("HelpViewer", "ExportObjectFormatting"));

        StiCheckBoxInfoCreator.Do(this.checkBoxUseOnePageHeaderAndFooter, StiLocalization.Get("Export", "UseOnePageHeaderAndFooter"), null, StiLocalization.Get("HelpViewer", "UseOnePageHeaderAndFooter"));

        StiCheckBoxInfoCreator.Do(this.checkBoxExportEachPageToSheet, StiLocalization.Get("Export", "ExportEachPageToSheet"), null, StiLocalization.Get("HelpViewer", "ExportEachPageToSheet"));

        StiCheckBoxInfoCreator.Do(this.checkBoxExportPageBreaks, StiLocalization.Get("Export", "ExportPageBreaks"), null, StiLocalization.Get("HelpViewer", "ExportPageBreaks"));

        StiCheckBoxInfoCreator.Do(this.checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

        // The items are rebuilt in the fixed order that DataExportMode relies on: Data,
        // DataAndHeaders, DataAndHeadersFooters, AllBands. Clearing resets the selection, so an
        // index must be set afterwards, as the constructor does.
        this.comboBoxDataExportMode.Items.Clear();
        this.comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "DataOnly"));
        this.comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "DataAndHeaders"));
        this.comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "DataAndHeadersFooters"));
        this.comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "AllBands"));

        // Swaps & for _, which is the access-key marker Avalonia uses in headers.
        this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
    }
    private void DoTheming()
    {
        // Applies the current theme's label brush to the format label and to the resolution and
        // quality labels with their unit suffixes; the other labels keep their default colour.
        this.labelType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;

        this.labelImageResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        this.labelImageResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;

        this.labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        this.labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
    }

    public StiExportFormat GetExportFormat()
    {
        // Selecting the first entry when nothing is chosen also raises SelectionChanged, so
        // CheckState runs before the format is read.
        if(this.comboBoxType.SelectedIndex == -1)
            this.comboBoxType.SelectedIndex = 0;

        // Any format outside the three Excel variants ends in NotSupportedException.
        switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
        {
            case StiExportFormat.Excel:
                return StiExportFormat.Excel;

            case StiExportFormat.Excel2007:
                return StiExportFormat.Excel2007;

            case StiExportFormat.ExcelXml:
                return StiExportFormat.ExcelXml;
        }
        throw new NotSupportedException();
    }

    public string GetFilterTitle()
    {
        // Strips the pattern part from the localized filter string, so "title|*.xlsx" becomes
        // "title". SelectedItem is cast directly, so a selection must exist when this is called.
        switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
        {
            case StiExportFormat.Excel:
                return StiLocalization.Get("FileFilters", "ExcelFiles").Replace("|*.xls", "");

            case StiExportFormat.Excel2007:
                return StiLocalization.Get("FileFilters", "Excel2007Files").Replace("|*.xlsx", "");

            case StiExportFormat.ExcelXml:
                return StiLocalization.Get("FileFilters", "ExcelXmlFiles").Replace("|*.xml", "");
        }
        return "";
    }

    public List<string> GetFilterPatterns()
    {
        // Returns a one-element list holding the extension pattern of the selected format, or an
        // empty list for any other format.
        var list = new List<string>();

        switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
        {
            case StiExportFormat.Excel:
                list.Add("*.xls");
                break;

            case StiExportFormat.Excel2007:
                list.Add("*.xlsx");
                break;

            case StiExportFormat.ExcelXml:
                list.Add("*.xml");
                break;
        }
        return list;
    }

    public StiExportService GetExportService()
    {
        // A new service instance is created on every call. The choice follows the selected list
        // entry, not the exportFormat field.
        switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
        {
            case StiExportFormat.Excel:
                return new StiExcelExportService();

            case StiExportFormat.Excel2007:
                return new StiExcel2007ExportService();

            case StiExportFormat.ExcelXml:
                return new StiExcelXmlExportService();
        }
        throw new NotSupportedException();
    }

    public StiExcelExportSettings GetExportSettings()
    {
        // Uses the same empty-selection fallback as GetExportFormat.
        if (this.comboBoxType.SelectedIndex == -1)
            this.comboBoxType.SelectedIndex = 0;

        switch (((ExportInfo)this.comboBoxType.SelectedItem).Format)
        {
            case StiExportFormat.Excel:
                var excel = new Stimulsoft.Report.Export.StiExcelExportSettings();
                // The binary format shares its settings class with the base type and is told apart
                // only by ExcelType.
                excel.ExcelType = StiExcelType.ExcelBinary;
                excel.PageRange = this.PagesRange;
                excel.UseOnePageHeaderAndFooter = this.UseOnePageHeaderAndFooter;
                excel.DataExportMode = this.DataExportMode;
                excel.ExportObjectFormatting = this.ExportObjectFormatting;
                excel.ExportEachPageToSheet = this.ExportEachPageToSheet;
                excel.ExportPageBreaks = this.ExportPageBreaks;
                excel.ImageResolution = this.Resolution;
                excel.ImageQuality = this.ImageQuality;
                excel.RestrictEditing = this.RestrictEditing;
                excel.EncryptionPassword = this.EncryptionPassword;
                excel.ProtectionPassword = this.ProtectionPassword;
                return excel;

            case StiExportFormat.Excel2007:
                // Excel2007 receives the same options as the binary format, apart from ExcelType.
                var excel2007 = new StiExcel2007ExportSettings();
                excel2007.PageRange = this.PagesRange;
                excel2007.UseOnePageHeaderAndFooter = this.UseOnePageHeaderAndFooter;
                excel2007.DataExportMode = this.DataExportMode;
                excel2007.ExportObjectFormatting = this.ExportObjectFormatting;
                excel2007.ExportEachPageToSheet = this.ExportEachPageToSheet;
                excel2007.ExportPageBreaks = this.ExportPageBreaks;
                excel2007.ImageResolution = this.Resolution;
                excel2007.ImageQuality = this.ImageQuality;
                excel2007.RestrictEditing = this.RestrictEditing;
                excel2007.EncryptionPassword = this.EncryptionPassword;
                excel2007.ProtectionPassword = this.ProtectionPassword;
                return excel2007;

            case StiExportFormat.ExcelXml:
                // Excel XML takes only the page range and the security options. Its layout and
                // image options stay at their defaults, matching the settings panel that
                // CheckState hides.
                var excelXml = new StiExcelXmlExportSettings();
                excelXml.PageRange = this.PagesRange;
                excelXml.RestrictEditing = this.RestrictEditing;
                excelXml.EncryptionPassword = this.EncryptionPassword;
                excelXml.ProtectionPassword = this.ProtectionPassword;
                return excelXml;
        }
        throw new NotSupportedException();
    }

    public void SaveSettings()
    {
        // Forces 100 percent when no quality is selected, so an ImageQuality value is written
        // further down.
        if (this.comboBoxImageQuality.SelectedItem == null)
            this.comboBoxImageQuality.SelectedIndex = 3;

        // The store is loaded before writing and saved once at the end, so all keys below go out
        // in one save.
        StiSettings.Load();

        var info = this.comboBoxType.SelectedItem as ExportInfo;
        if (info != null)
            StiSettings.Set(this.settingsName, "Type", (int)info.Format);

        // RestrictEditing is stored by its tag value rather than its position; the constructor
        // matches tags to restore it.
        StiSettings.Set(this.settingsName, "RestrictEditing", (int)((ComboBoxItem)this.documentSecurity.comboBoxRestrictEditing.SelectedItem).Tag);
        StiSettings.Set(this.settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked ?? false);
        StiSettings.Set(this.settingsName, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked ?? false);
        StiSettings.Set(this.settingsName, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked ?? false);
        StiSettings.Set(this.settingsName, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked ?? false);
        StiSettings.Set(this.settingsName, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked ?? false);
        StiSettings.Set(this.settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
        // This value is stored inverted: true means the page-range expander was collapsed.
        StiSettings.Set(this.settingsName, "PagesRanges", !this.pagesRange.expander.IsExpanded);
        // Resolution and data mode are stored as list positions, not as values, so reordering
        // those lists changes what saved settings mean.
        StiSettings.Set(this.settingsName, "ImageResolution", this.comboBoxImageResolution.SelectedIndex);
        StiSettings.Set(this.settingsName, "DataExportMode", this.comboBoxDataExportMode.SelectedIndex);

        var obj = this.comboBoxImageQuality.SelectedItem;
        if (obj is int i)
            StiSettings.Set(this.settingsName, "ImageQuality", i.ToString());

        StiSettings.Save();
    }

    public void LoadSettings()
    {
        // Restores only the two expander states. It uses the control's Name as the key rather than
        // settingsName, and the page-range expander defaults to expanded here.
        StiSettings.Load();
        this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.Name, "ExportSettings", false);
        this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.Name, "PagesRanges", true);
    }

    internal void CheckState()
    {
        var info = this.comboBoxType.SelectedItem as ExportInfo;
        if (info != null)
        {
            // The Excel-specific options are hidden whenever the third list entry is selected.
            this.panelExcelSettings.IsVisible = !(this.comboBoxType.SelectedIndex == 2); /*Excel XML does not use this settings*/
            // The restrict-editing options show only for Excel2007.
            this.documentSecurity.panelRestrictEditing.IsVisible = info.Format == StiExportFormat.Excel2007;
            // Both Excel and Excel2007 set exportFormat to Excel2007, so the ExportFormat getter
            // reports Excel2007 while the binary type is selected.
            switch (info.Format)
            {
                case StiExportFormat.Excel:
                case StiExportFormat.Excel2007:
                    this.exportFormat = StiExportFormat.Excel2007;
                    break;

                case StiExportFormat.ExcelXml:
                    this.exportFormat = StiExportFormat.ExcelXml;
                    break;
            }
        }
    }

    private void SetTypeSelectedIndex(StiExportFormat format)
    {
        // Searches linearly for the first entry with the format. If none matches, index ends at
        // Count and the first entry is chosen. Example: with all three formats listed, ExcelXml
        // gives index 2.
        var list = (List<ExportInfo>)this.comboBoxType.ItemsSource;
        int index = 0;

        foreach (var info in list)
        {
            if (info.Format == format)
                break;

            index++;
        }

        this.comboBoxType.SelectedIndex = index < list.Count ? index : 0;
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);

        var nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            this.pagesRange = nameScope.Find<StiPagesRangeControl>("pagesRange");
            this.expanderExportSettings = nameScope.Find<Expander>("expanderExportSettings");
            this.panelType = nameScope.Find<StackPanel>("panelType");
            this.labelType = nameScope.Find<TextBlock>("labelType");
            this.labelTypeImageInfo = nameScope.Find<Image>("labelTypeImageInfo");
            this.comboBoxType = nameScope.Find<ComboBox>("comboBoxType");
            this.panelExcelSettings = nameScope.Find<StackPanel>("panelExcelSettings");
            this.panelImageResolution = nameScope.Find<StackPanel>("panelImageResolution");
            this.labelImageResolution = nameScope.Find<TextBlock>("labelImageResolution");
            this.labelImageResolutionImageInfo = nameScope.Find<Image>("labelImageResolutionImageInfo");
            this.comboBoxImageResolution = nameScope.Find<ComboBox>("comboBoxImageResolution");
            this.labelImageResolutionDpi = nameScope.Find<TextBlock>("labelImageResolutionDpi");
            this.panelImageQuality = nameScope.Find<StackPanel>("panelImageQuality");
            this.labelImageQuality = nameScope.Find<TextBlock>("labelImageQuality");
            this.labelImageQualityImageInfo = nameScope.Find<Image>("labelImageQualityImageInfo");
            this.comboBoxImageQuality = nameScope.Find<ComboBox>("comboBoxImageQuality");
            this.labelImageQualityPercent = nameScope.Find<TextBlock>("labelImageQualityPercent");
            this.panelDataExportMode = nameScope.Find<StackPanel>("panelDataExportMode");
            this.labelDataExportMode = nameScope.Find<TextBlock>("labelDataExportMode");
            this.labelDataExportModeImageInfo = nameScope.Find<Image>("labelDataExportModeImageInfo");
            this.comboBoxDataExportMode = nameScope.Find<ComboBox>("comboBoxDataExportMode");
            this.checkBoxExportObjectFormatting = nameScope.Find<CheckBox>("checkBoxExportObjectFormatting");
            this.checkBoxUseOnePageHeaderAndFooter = nameScope.Find<CheckBox>("checkBoxUseOnePageHeaderAndFooter");
            this.checkBoxExportEachPageToSheet = nameScope.Find<CheckBox>("checkBoxExportEachPageToSheet");
            this.checkBoxExportPageBreaks = nameScope.Find<CheckBox>("checkBoxExportPageBreaks");
            this.panelDocumentSecurity = nameScope.Find<Grid>("panelDocumentSecurity");
            this.btDocumentSecurity = nameScope.Find<DropDownButton>("btDocumentSecurity");
            this.checkBoxOpenAfterExport = nameScope.Find<CheckBox>("checkBoxOpenAfterExport");
        }
    }

    #region Handlers
    private void ComboBoxDataExportMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Indices below 3, including -1, are the filtered data modes: object formatting applies to
        // them and the one-page header and footer does not. AllBands reverses both.
        if (this.comboBoxDataExportMode.SelectedIndex < 3)
        {
            this.checkBoxExportObjectFormatting.IsEnabled = true;
            this.checkBoxUseOnePageHeaderAndFooter.IsEnabled = false;
        }
        else
        {
            this.checkBoxExportObjectFormatting.IsEnabled = false;
            this.checkBoxUseOnePageHeaderAndFooter.IsEnabled = true;
        }
    }

    private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Every type change refreshes panel visibility and the exportFormat field.
        CheckState();
    }
    #endregion
    #endregion

    #region Constructors
    public StiExcelGroupExportSetupControl()
    {
        // The named controls must be looked up before anything below touches them.
        InitializeComponent();

        this.settingsName = this.GetType().Name;
        Localize();
        DoTheming();

        /// Image resolution
        this.comboBoxImageResolution.ItemsSource = new float[] { 10, 25, 50, 75, 100, 200, 300, 400, 500 };
        // Index 4 is 100 DPI, the default until settings override it.
        this.comboBoxImageResolution.SelectedIndex = 4;

        /// Image quality
        this.comboBoxImageQuality.ItemsSource = new int[] { 25, 50, 75, 100 };
        // Index 3 is 100 percent, the default when no saved quality parses.
        this.comboBoxImageQuality.SelectedIndex = 3;

        // The handler is attached before the index is set, so the checkbox enable states follow
        // the initial AllBands choice.
        this.comboBoxDataExportMode.SelectionChanged += ComboBoxDataExportMode_SelectionChanged;
        this.comboBoxDataExportMode.SelectedIndex = 3;

        // An entry is added only for each format enabled in StiOptions, in the order Excel2007,
        // binary, XML. Each entry's position therefore depends on those switches.
        var list = new List<ExportInfo>();
        if (StiOptions.Viewer.Windows.Exports.ShowExcel)
        {
            list.Add(new ExportInfo(StiExportFormat.Excel2007, "EXCEL"));
        }

        if (StiOptions.Viewer.Windows.Exports.ShowExcelBiff)
        {
            list.Add(new ExportInfo(StiExportFormat.Excel, "EXCEL 97-2003"));
        }

        if (StiOptions.Viewer.Windows.Exports.ShowExcelXml)
        {
            list.Add(new ExportInfo(StiExportFormat.ExcelXml, "EXCEL XML 2003"));
        }

        this.comboBoxType.ItemsSource = list;
        // Subscribing before SetTypeSelectedIndex means the initial selection already runs
        // CheckState.
        this.comboBoxType.SelectionChanged += ComboBoxTypeSelectionChanged;

        StiSettings.Load();
        this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
        this.checkBoxUseOnePageHeaderAndFooter.IsChecked = StiSettings.GetBool(this.settingsName, "UseOnePageHeaderAndFooter", false);
        // Object formatting defaults to on; the other check boxes default to off.
        this.checkBoxExportObjectFormatting.IsChecked = StiSettings.GetBool(this.settingsName, "ExportObjectFormatting", true);
        this.checkBoxExportEachPageToSheet.IsChecked = StiSettings.GetBool(this.settingsName, "ExportEachPageToSheet", false);
        this.checkBoxExportPageBreaks.IsChecked = StiSettings.GetBool(this.settingsName, "ExportPageBreaks", false);

        this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
        this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", false);

        // The saved index is applied directly, so its meaning depends on the resolution list
        // order.
        this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.settingsName, "ImageResolution", 4);

        float tempResult;
        // When quality was never saved, "75" is used: 75 / 100 = 0.75, and the ImageQuality setter
        // then selects index 2, replacing the 100 percent chosen above. A string that does not
        // parse keeps 100 percent.
        if (float.TryParse(StiSettings.GetStr(this.settingsName, "ImageQuality", "75"), out tempResult))
            this.ImageQuality = tempResult / 100;

        // Uses forcedExportFormat when set, otherwise the saved Type, with Excel2007 as the
        // default.
        SetTypeSelectedIndex(this.forcedExportFormat ?? (StiExportFormat)StiSettings.GetInt(this.settingsName, "Type", (int)StiExportFormat.Excel2007));

        // -1 marks a missing key. When the key is absent and the ExportDataOnly flag is true,
        // DataAndHeaders at index 1 is chosen. A saved value from 0 to 3 is applied directly, and
        // anything else keeps AllBands.
        var dataExportMode = StiSettings.GetInt(this.settingsName, "DataExportMode", -1);
        if (dataExportMode == -1 && StiSettings.GetBool(this.settingsName, "ExportDataOnly", false))
            this.comboBoxDataExportMode.SelectedIndex = 1;

        if (dataExportMode >= 0 && dataExportMode <= 3)
            this.comboBoxDataExportMode.SelectedIndex = dataExportMode;

        int restrictEditing = StiSettings.GetInt(this.settingsName, "RestrictEditing", (int)StiExcel2007RestrictEditing.No);
        int index = 0;
        // Finds the item whose Tag equals the saved integer. If none matches, index reaches Count
        // and the first item is selected.
        foreach (ComboBoxItem item in this.documentSecurity.comboBoxRestrictEditing.Items)
        {
            if (((int)item.Tag).Equals(restrictEditing))
                break;
            index++;
        }
        this.documentSecurity.comboBoxRestrictEditing.SelectedIndex = index < this.documentSecurity.comboBoxRestrictEditing.Items.Count ? index : 0;

        // The security control is shown in a flyout that opens below the button, aligned to its
        // left edge.
        this.btDocumentSecurity.Flyout = new Flyout()
        {
            Placement = PlacementMode.BottomEdgeAlignedLeft,
            Content = this.documentSecurity
        };
    }
    #endregion

    /// <summary>
    /// Pairs a format with its display text. ToString supplies that text, which the combo box shows
    /// for these plain objects.
    /// </summary>
    private class ExportInfo
    {
        public StiExportFormat Format { get; }

        public string Text { get; }

        public override string ToString()
        {
            return this.Text;
        }

        public ExportInfo(StiExportFormat format, string text)
        {
            this.Format = format;
            this.Text = text;
        }
    }

    /// <summary>
    /// Pairs a restrict-editing value with its display text, which ToString returns.
    /// </summary>
    private class RestrictEditingInfo
    {
        public StiExcel2007RestrictEditing Value { get; }

        public string Text { get; }

        public override string ToString()
        {
            return this.Text;
        }

        public RestrictEditingInfo(StiExcel2007RestrictEditing value, string text)
        {
            this.Value = value;
            this.Text = text;
        }
    }
}
