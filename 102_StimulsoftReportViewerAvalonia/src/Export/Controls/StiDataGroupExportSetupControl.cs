/*
 * Provides an Avalonia panel for choosing a data-oriented export format (CSV, DBF, XML, JSON, DIF
 * or SYLK) and turning the user's choices into a matching StiDataExportSettings object. The format
 * combo box drives CheckState, which lazily creates the setup control for that format and shows it
 * in stackPanelExportSettings while updating ExportFormat. The forwarding properties read from or
 * write to whichever child controls already exist, and GetExportSettings combines them with the
 * page range into a format-specific settings object. UI state is restored from StiSettings in the
 * constructor and again once the template is applied, and SaveSettings writes it back under a
 * section named after the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public partial class StiDataGroupExportSetupControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Child setup controls stay null until their format is first selected, and are then kept
        /// and reused so their values survive switching formats.
        /// </summary>
        private StiCsvExportSetupControl csvExportSetupControl;
        private StiXmlExportSetupControl xmlExportSetupControl;
        private StiDbfExportSetupControl dbfExportSetupControl;
        private StiDifSylkExportSetupControl difSylkExportSetupControl;
        /// <summary>
        /// Set to the runtime type name in the constructor and used as the StiSettings section for
        /// every value this control loads or saves.
        /// </summary>
        private string settingsName;

        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal StackPanel panelType;
        internal TextBlock labelType;
        internal Image labelTypeImageInfo;
        internal ComboBox comboBoxType;
        internal StackPanel stackPanelExportSettings;
        internal CheckBox checkBoxOpenAfterExport;

        /// <summary>
        /// GetExportSettings reads only the second column, using EncodingSelectedIndex from the DBF
        /// control as the row index.
        /// </summary>
        private static int[,] codePageCodes = new int[,]
		{
			{0, 0},
			{1, 437},
			{105, 620},
			{106, 737},
			{2, 850},
			{100, 852},
			{103, 861},
			{102, 865},
			{101, 866},
			{104, 895},
			{107, 857},
			{200, 1250},
			{201, 1251},
			{3, 1252},
			{203, 1253},
			{202, 1254},
			{4, 10000},
			{152, 10006},
			{150, 10007},
			{151, 10029}
		};
        #endregion

        #region Properties
        /// <summary>
        /// Updated by CheckState on each selection change; the forwarding properties below choose
        /// their source control from this value rather than from the combo box.
        /// </summary>
        public StiExportFormat ExportFormat { get; set; } = StiExportFormat.Excel2007;

        /// <summary>
        /// Delegates to the embedded page range control, which owns the range state.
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

        /// <summary>
        /// An unchecked or indeterminate (null) check box both read as false.
        /// </summary>
        public bool OpenAfterExport => this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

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
            get { return this.checkBoxOpenAfterExport.IsVisible; }
            set { this.checkBoxOpenAfterExport.IsVisible = value; }
        }

        public bool OpenAfterExportEnabled
        {
            get { return this.checkBoxOpenAfterExport.IsEnabled; }
            set { this.checkBoxOpenAfterExport.IsEnabled = value; }
        }

        /// <summary>
        /// When CSV has never been selected, the getter returns an empty string and the setter does
        /// nothing.
        /// </summary>
        public string Separator
        {
            get
            {
                return this.csvExportSetupControl != null ? this.csvExportSetupControl.Separator : "";
            }
            set
            {
                if (this.csvExportSetupControl != null) this.csvExportSetupControl.Separator = value;
            }
        }

        public bool SkipColumnHeaders
        {
            get
            {
                return this.csvExportSetupControl == null ? false : this.csvExportSetupControl.SkipColumnHeaders;
            }
            set
            {
                if (this.csvExportSetupControl != null) this.csvExportSetupControl.SkipColumnHeaders = value;
            }
        }

        /// <summary>
        /// Returns the mode index from the CSV control, or from the XML control shared by XML and
        /// JSON; every other format, or a missing control, gives 0. GetExportSettings maps 1 and 2
        /// to enum values and leaves other values at the settings default.
        /// </summary>
        public int DataExportMode
        {
            get
            {
                if (this.ExportFormat == StiExportFormat.Csv)
                {
                    return this.csvExportSetupControl != null ? this.csvExportSetupControl.DataExportMode : default(int);
                }
                else if (this.ExportFormat == StiExportFormat.Xml || this.ExportFormat == StiExportFormat.Json)
                {
                    return this.xmlExportSetupControl != null ? this.xmlExportSetupControl.DataExportMode : default(int);
                }
                return default(int);
            }
        }

        /// <summary>
        /// The getter reads only the control for the current format, returning Encoding.Default if
        /// that control does not exist yet and null for XML, JSON or any other format. The setter
        /// pushes the value to every child control already created.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                if (this.ExportFormat == StiExportFormat.Csv)
                {
                    return this.csvExportSetupControl == null ? Encoding.Default : this.csvExportSetupControl.Encoding;
                }
                else if (this.ExportFormat == StiExportFormat.Dbf)
                {
                    return this.dbfExportSetupControl == null ? Encoding.Default : this.dbfExportSetupControl.Encoding;
                }
                else if (this.ExportFormat == StiExportFormat.Dif || this.ExportFormat == StiExportFormat.Sylk)
                {
                    return this.difSylkExportSetupControl == null ? Encoding.Default : this.difSylkExportSetupControl.Encoding;
                }
                return default(Encoding);
            }
            set
            {
                if (this.csvExportSetupControl != null) this.csvExportSetupControl.Encoding = value;
                if (this.dbfExportSetupControl != null) this.dbfExportSetupControl.Encoding = value;
                if (this.difSylkExportSetupControl != null) this.difSylkExportSetupControl.Encoding = value;
            }
        }

        /// <summary>
        /// Gives 0 before the DBF control exists, which selects the first row of codePageCodes.
        /// </summary>
        public int EncodingSelectedIndex
        {
            get
            {
                return this.dbfExportSetupControl == null ? 0 : this.dbfExportSetupControl.EncodingSelectedIndex;
            }
        }

        /// <summary>
        /// Shared by DIF and SYLK through the one difSylkExportSetupControl; reads false and
        /// ignores writes until that control exists.
        /// </summary>
        public bool ExportDataOnly
        {
            get
            {
                return this.difSylkExportSetupControl == null ? false : this.difSylkExportSetupControl.ExportDataOnly;
            }
            set
            {
                if (this.difSylkExportSetupControl != null) this.difSylkExportSetupControl.ExportDataOnly = value;
            }
        }

        public bool UseDefaultSystemEncoding
        {
            get
            {
                return this.difSylkExportSetupControl == null ? false : this.difSylkExportSetupControl.UseDefaultSystemEncoding;
            }
            set
            {
                if (this.difSylkExportSetupControl != null) this.difSylkExportSetupControl.UseDefaultSystemEncoding = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Fills the type label, its help image and the check box through the info-creator helpers,
        /// using localized text and help strings.
        /// </summary>
        public void Localize()
        {
            StiTextBlockInfoCreator.Do(this.panelType, this.labelType, this.labelTypeImageInfo, StiLocalization.Get("Export", "Type"), null, StiLocalization.Get("HelpViewer", "TypeExport"));
            StiCheckBoxInfoCreator.Do(this.checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            // Turns an ampersand in the localized header into the underscore that Avalonia uses as
            // its access-key marker.
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
        }

        /// <summary>
        /// If nothing valid is selected, index 0 is selected first; that selection can raise
        /// SelectionChanged and run CheckState. This needs at least one format in the list, or the
        /// cast result is null and reading Format throws.
        /// </summary>
        public StiExportFormat GetExportFormat()
        {
            var format = this.comboBoxType.SelectedItem;
            if (!(format is StiExportType)) this.comboBoxType.SelectedIndex = 0;
            format = this.comboBoxType.SelectedItem;

            return ((StiExportType)format).Format;
        }

        /// <summary>
        /// Branches on the combo box item rather than on ExportFormat, then builds the settings
        /// type for that format and fills it from the forwarding properties, so values come from
        /// the child control for that format.
        /// </summary>
        public StiDataExportSettings GetExportSettings()
        {
            var format = this.comboBoxType.SelectedItem;
            if (!(format is StiExportType)) this.comboBoxType.SelectedIndex = 0;
            format = this.comboBoxType.SelectedItem;

            var export = ((StiExportType)format).Format;
            switch (export)
            {
                case StiExportFormat.Csv:
                    {
                        var settings = new StiCsvExportSettings
                        {
                            PageRange = this.PagesRange,
                            Separator = this.Separator,
                            Encoding = this.Encoding,
                            SkipColumnHeaders = this.SkipColumnHeaders
                        };

                        // A mode of 0 or any unmapped value leaves the settings object's own
                        // default DataExportMode.
                        switch (this.DataExportMode)
                        {
                            case 1:
                                settings.DataExportMode = StiDataExportMode.DataAndHeadersFooters;
                                break;

                            case 2:
                                settings.DataExportMode = StiDataExportMode.AllBands;
                                break;
                        }


                        return settings;
                    }

                case StiExportFormat.Dbf:
                    {
                        // Example: with EncodingSelectedIndex 1, the row is {1, 437}, so "437" is
                        // parsed; Enum.Parse accepts a numeric string and yields the
                        // StiDbfCodePages member whose value is 437. An index outside the table's
                        // 20 rows throws IndexOutOfRangeException.
                        var codePage = (StiDbfCodePages)Enum.Parse(typeof(StiDbfCodePages), codePageCodes[this.EncodingSelectedIndex, 1].ToString());

                        var settings = new StiDbfExportSettings
                        {
                            PageRange = this.PagesRange,
                            CodePage = codePage
                        };

                        return settings;
                    }

                case StiExportFormat.Xml:
                case StiExportFormat.Json:
                    {
                        // XML and JSON share one setup control and one mode mapping. The page range
                        // is set here, as for the other formats.
                        var settings = export == StiExportFormat.Xml ? (StiDataExportSettings)new StiXmlExportSettings() : new StiJsonExportSettings();
                        settings.PageRange = this.PagesRange;

                        // Same mapping as the CSV branch, applied through the base
                        // StiDataExportSettings type so one block serves both XML and JSON.
                        switch (this.DataExportMode)
                        {
                            case 1:
                                settings.DataExportMode = StiDataExportMode.DataAndHeadersFooters;
                                break;

                            case 2:
                                settings.DataExportMode = StiDataExportMode.AllBands;
                                break;
                        }

                        return settings;
                    }

                // DIF and SYLK fill the same four values from the same shared control and differ
                // only in the settings class created.
                case StiExportFormat.Dif:
                    {
                        var settings = new StiDifExportSettings();
                        settings.PageRange = this.PagesRange;
                        settings.ExportDataOnly = this.ExportDataOnly;
                        settings.Encoding = this.Encoding;
                        settings.UseDefaultSystemEncoding = this.UseDefaultSystemEncoding;

                        return settings;
                    }

                case StiExportFormat.Sylk:
                    {
                        var settings = new StiSylkExportSettings();
                        settings.PageRange = this.PagesRange;
                        settings.ExportDataOnly = this.ExportDataOnly;
                        settings.Encoding = this.Encoding;
                        settings.UseDefaultSystemEncoding = this.UseDefaultSystemEncoding;

                        return settings;
                    }
            }

            // Reached when the selected format has no branch above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Opens the store, writes the check box, both expander states and the current format, lets
        /// the child control for the current format write its own values, and then saves.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.settingsName, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.settingsName, "PagesRangesExpanded", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.settingsName, "ExportSettings", this.expanderExportSettings.IsExpanded);
            // Writing the format as an int matches how the constructor and the TemplateApplied
            // handler read "Type" back with GetInt.
            StiSettings.Set(this.settingsName, "Type", (int)this.ExportFormat, false);

            // CSV is tested on its own; the if/else chain after it covers XML, DBF, and DIF or
            // SYLK, and has no branch for JSON.
            if (this.ExportFormat == StiExportFormat.Csv)
            {
                this.csvExportSetupControl?.SaveSettings();
            }

            if (this.ExportFormat == StiExportFormat.Xml)
            {
                this.xmlExportSetupControl?.SaveSettings();
            }
            else if (this.ExportFormat == StiExportFormat.Dbf)
            {
                this.dbfExportSetupControl?.SaveSettings();
            }
            else if (this.ExportFormat == StiExportFormat.Dif || this.ExportFormat == StiExportFormat.Sylk)
            {
                this.difSylkExportSetupControl?.SaveSettings();
            }

            StiSettings.Save();
        }

        /// <summary>
        /// Reapplies only the two expander states, with collapsed as the default when no value is
        /// stored.
        /// </summary>
        public void LoadSettings()
        {
            StiSettings.Load();

            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", false);
        }

        private void DoTheming()
        {
            labelType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Linear search over the listed formats. If the requested format is not listed (its Show
        /// option is off), the selection is left unchanged.
        /// </summary>
        private void SetTypeSelectedIndex(StiExportFormat format)
        {
            foreach (var exportType in this.comboBoxType.Items)
            {
                if (((StiExportType)exportType).Format == format)
                {
                    this.comboBoxType.SelectedItem = exportType;
                    break;
                }
            }
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Clears the panel first, so with no selection the panel stays empty. Otherwise it reuses
        /// or creates the child control for the selected format, records the format in
        /// ExportFormat, and shows that control.
        /// </summary>
        internal void CheckState()
        {
            this.stackPanelExportSettings.Children.Clear();
            if (this.comboBoxType.SelectedIndex == -1) return;

            switch (((StiExportType)this.comboBoxType.SelectedItem).Format)
            {
                case StiExportFormat.Csv:
                    {
                        if (this.csvExportSetupControl == null) this.csvExportSetupControl = new StiCsvExportSetupControl();
                        this.ExportFormat = StiExportFormat.Csv;
                        this.stackPanelExportSettings.Children.Add(this.csvExportSetupControl);
                        break;
                    }

                case StiExportFormat.Dbf:
                    {
                        if (this.dbfExportSetupControl == null) this.dbfExportSetupControl = new StiDbfExportSetupControl();
                        this.ExportFormat = StiExportFormat.Dbf;
                        this.stackPanelExportSettings.Children.Add(this.dbfExportSetupControl);
                        break;
                    }

                case StiExportFormat.Xml:
                    {
                        if (this.xmlExportSetupControl == null) this.xmlExportSetupControl = new StiXmlExportSetupControl();
                        this.ExportFormat = StiExportFormat.Xml;
                        this.stackPanelExportSettings.Children.Add(this.xmlExportSetupControl);
                        break;
                    }

                // JSON reuses the XML control instance, so its mode choice is shared with XML.
                case StiExportFormat.Json:
                    {
                        if (this.xmlExportSetupControl == null) this.xmlExportSetupControl = new StiXmlExportSetupControl();
                        this.ExportFormat = StiExportFormat.Json;
                        this.stackPanelExportSettings.Children.Add(this.xmlExportSetupControl);
                        break;
                    }

                case StiExportFormat.Dif:
                    {
                        if (this.difSylkExportSetupControl == null) this.difSylkExportSetupControl = new StiDifSylkExportSetupControl();
                        this.ExportFormat = StiExportFormat.Dif;
                        this.stackPanelExportSettings.Children.Add(this.difSylkExportSetupControl);
                        break;
                    }

                case StiExportFormat.Sylk:
                    {
                        if (this.difSylkExportSetupControl == null) this.difSylkExportSetupControl = new StiDifSylkExportSetupControl();
                        this.ExportFormat = StiExportFormat.Sylk;
                        this.stackPanelExportSettings.Children.Add(this.difSylkExportSetupControl);
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs after the visual tree exists, so the stored check box, expander and format values
        /// are applied to live controls.
        /// </summary>
        private void This_TemplateApplied(object sender, TemplateAppliedEventArgs e)
        {
            // Occurs only once!
            this.TemplateApplied -= this.This_TemplateApplied;

            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", false);
            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            var format = StiSettings.GetInt(this.settingsName, "Type", (int)StiExportFormat.Csv, false);

            // If the stored int does not match any listed format, SetTypeSelectedIndex keeps the
            // current selection.
            this.SetTypeSelectedIndex((StiExportFormat)format);
        }

        /// <summary>
        /// Every selection change rebuilds the settings panel and updates ExportFormat through
        /// CheckState.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Pairs an export format with its display text; ToString returns the text, so the combo
        /// box shows it.
        /// </summary>
        private class StiExportType
        {
            public StiExportType(StiExportFormat format, string text)
            {
                this.Format = format;
                this.Text = text;
            }

            public StiExportFormat Format { get; }
            public string Text { get; }

            public override string ToString()
            {
                return this.Text;
            }
        }
        #endregion

        #region Constuctor
        /// <summary>
        /// Order matters: named controls must be resolved before Localize and DoTheming use them,
        /// and the SelectionChanged handler is attached before the stored format is selected, so
        /// CheckState fills the panel during construction.
        /// </summary>
        public StiDataGroupExportSetupControl()
        {
            this.InitializeComponent();
            this.settingsName = this.GetType().Name;

            this.Localize();
            this.DoTheming();

            // Formats are added in a fixed order and only when their StiOptions flag is on, so
            // index 0 is the first enabled one. An empty list leaves nothing to select.
            var formats = new List<StiExportType>();
            if (StiOptions.Viewer.Windows.Exports.ShowCsv) formats.Add(new StiExportType(StiExportFormat.Csv, "CSV"));
            if (StiOptions.Viewer.Windows.Exports.ShowDbf) formats.Add(new StiExportType(StiExportFormat.Dbf, "DBF"));
            if (StiOptions.Viewer.Windows.Exports.ShowXml) formats.Add(new StiExportType(StiExportFormat.Xml, "XML"));
            if (StiOptions.Viewer.Windows.Exports.ShowDif) formats.Add(new StiExportType(StiExportFormat.Dif, "DIF"));
            if (StiOptions.Viewer.Windows.Exports.ShowSylk) formats.Add(new StiExportType(StiExportFormat.Sylk, "SYLK"));
            if (StiOptions.Viewer.Windows.Exports.ShowJson) formats.Add(new StiExportType(StiExportFormat.Json, "JSON"));

            this.comboBoxType.ItemsSource = formats.ToArray();
            this.comboBoxType.SelectionChanged += this.ComboBoxType_SelectionChanged;

            // CSV is the default when no format has been stored.
            var format = StiSettings.GetInt(this.settingsName, "Type", (int)StiExportFormat.Csv, false);
            this.SetTypeSelectedIndex((StiExportFormat)format);

            // Disable flicker. Set the settings after creating the controls.
            this.TemplateApplied += this.This_TemplateApplied;
        }
        #endregion

        /// <summary>
        /// The constructor's call with no arguments binds to this overload, because C# prefers a
        /// method that needs no optional parameters. It resolves named fields only when a name
        /// scope is found.
        /// </summary>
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
                this.stackPanelExportSettings = nameScope.Find<StackPanel>("stackPanelExportSettings");
                this.checkBoxOpenAfterExport = nameScope.Find<CheckBox>("checkBoxOpenAfterExport");
            }
        }

        #region Designer generated code
        /// <summary>
        /// Same lookups, but each field is set to null when no name scope exists, and loading the
        /// XAML can be skipped by passing false.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            this.pagesRange = this.FindNameScope()?.Find<StiPagesRangeControl>("pagesRange");
            this.expanderExportSettings = this.FindNameScope()?.Find<Expander>("expanderExportSettings");
            this.panelType = this.FindNameScope()?.Find<StackPanel>("panelType");
            this.labelType = this.FindNameScope()?.Find<TextBlock>("labelType");
            this.labelTypeImageInfo = this.FindNameScope()?.Find<Image>("labelTypeImageInfo");
            this.comboBoxType = this.FindNameScope()?.Find<ComboBox>("comboBoxType");
            this.stackPanelExportSettings = this.FindNameScope()?.Find<StackPanel>("stackPanelExportSettings");
            this.checkBoxOpenAfterExport = this.FindNameScope()?.Find<CheckBox>("checkBoxOpenAfterExport");
        }
        #endregion
    }
}
