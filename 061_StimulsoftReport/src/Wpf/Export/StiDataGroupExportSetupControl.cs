using System.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the data exports (written from its caller, the scheduler's export settings window):
    /// the type (CSV, DBF, DIF, SYLK, XML, JSON), for CSV the separator, the column headers and the bands that
    /// are exported, for CSV, DIF and SYLK the encoding (or the system's), for DBF its code page, and the data
    /// only for DIF and SYLK.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiDataGroupExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private static readonly StiExportFormat[] formats = { StiExportFormat.Csv, StiExportFormat.Dbf, StiExportFormat.Dif, StiExportFormat.Sylk, StiExportFormat.Xml, StiExportFormat.Json };
        private static readonly int[] codePages = { 65001, 1200, 20127, 437, 850, 852, 866, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257 };
        private static readonly StiDbfCodePages[] dbfCodePages =
        {
            StiDbfCodePages.Default, StiDbfCodePages.USDOS, StiDbfCodePages.Mazovia, StiDbfCodePages.GreekDOS, StiDbfCodePages.InternationalDOS,
            StiDbfCodePages.EasternEuropeanDOS, StiDbfCodePages.IcelandicDOS, StiDbfCodePages.NordicDOS, StiDbfCodePages.RussianDOS,
            StiDbfCodePages.KamenickyDOS, StiDbfCodePages.TurkishDOS, StiDbfCodePages.EasternEuropeanWindows, StiDbfCodePages.RussianWindows,
            StiDbfCodePages.WindowsANSI, StiDbfCodePages.GreekWindows, StiDbfCodePages.TurkishWindows, StiDbfCodePages.StandardMacintosh,
            StiDbfCodePages.GreekMacintosh, StiDbfCodePages.RussianMacintosh, StiDbfCodePages.EasternEuropeanMacintosh
        };

        private TextBlockInfo labelType = new TextBlockInfo();
        private TextBlockInfo labelSeparator = new TextBlockInfo();
        private TextBlockInfo labelDataExportMode = new TextBlockInfo();
        private TextBlockInfo labelEncoding = new TextBlockInfo();
        private TextBlockInfo labelCodePage = new TextBlockInfo();
        internal StiComboBox comboBoxType;
        internal StiTextBox textBoxSeparator;
        internal StiComboBox comboBoxDataExportMode;
        internal StiComboBox comboBoxEncoding;
        internal StiComboBox comboBoxCodePage;
        internal CheckBoxInfo checkBoxSkipColumnHeaders;
        internal CheckBoxInfo checkBoxUseDefaultSystemEncoding;
        internal CheckBoxInfo checkBoxExportDataOnly;
        #endregion

        #region Properties
        public StiExportFormat ExportFormat
        {
            get => comboBoxType.SelectedIndex > 0 ? formats[comboBoxType.SelectedIndex] : StiExportFormat.Csv;
            set
            {
                var index = System.Array.IndexOf(formats, value);
                comboBoxType.SelectedIndex = index >= 0 ? index : 0;
            }
        }

        public string Separator
        {
            get => textBoxSeparator.Text;
            set => textBoxSeparator.Text = value ?? string.Empty;
        }

        public bool SkipColumnHeaders
        {
            get => checkBoxSkipColumnHeaders.IsChecked == true;
            set => checkBoxSkipColumnHeaders.IsChecked = value;
        }

        /// <summary>
        /// The data, the data with the headers and footers, or all bands, in the list's order.
        /// </summary>
        public StiDataExportMode DataExportMode
        {
            get => comboBoxDataExportMode.SelectedIndex == 1 ? StiDataExportMode.DataAndHeadersFooters :
                comboBoxDataExportMode.SelectedIndex == 2 ? StiDataExportMode.AllBands : StiDataExportMode.Data;
            set => comboBoxDataExportMode.SelectedIndex = value == StiDataExportMode.AllBands ? 2 : value == StiDataExportMode.Data ? 0 : 1;
        }

        public Encoding Encoding
        {
            get => comboBoxEncoding.SelectedIndex >= 0 ? Encoding.GetEncoding(codePages[comboBoxEncoding.SelectedIndex]) : Encoding.UTF8;
            set => comboBoxEncoding.SelectedIndex = value != null ? System.Array.IndexOf(codePages, value.CodePage) : 0;
        }

        public StiDbfCodePages CodePage
        {
            get => comboBoxCodePage.SelectedIndex >= 0 ? dbfCodePages[comboBoxCodePage.SelectedIndex] : StiDbfCodePages.Default;
            set => comboBoxCodePage.SelectedIndex = System.Math.Max(0, System.Array.IndexOf(dbfCodePages, value));
        }

        public bool UseDefaultSystemEncoding
        {
            get => checkBoxUseDefaultSystemEncoding.IsChecked == true;
            set => checkBoxUseDefaultSystemEncoding.IsChecked = value;
        }

        public bool ExportDataOnly
        {
            get => checkBoxExportDataOnly.IsChecked == true;
            set => checkBoxExportDataOnly.IsChecked = value;
        }
        #endregion

        #region Methods
        private void CheckState()
        {
            var format = ExportFormat;
            var isCsv = format == StiExportFormat.Csv;
            var isDifSylk = format == StiExportFormat.Dif || format == StiExportFormat.Sylk;
            SetRowVisible(textBoxSeparator, isCsv);
            SetRowVisible(checkBoxSkipColumnHeaders, isCsv);
            SetRowVisible(comboBoxDataExportMode, isCsv || format == StiExportFormat.Xml || format == StiExportFormat.Json);
            SetRowVisible(comboBoxEncoding, isCsv || isDifSylk);
            SetRowVisible(checkBoxUseDefaultSystemEncoding, isDifSylk);
            SetRowVisible(checkBoxExportDataOnly, isDifSylk);
            SetRowVisible(comboBoxCodePage, format == StiExportFormat.Dbf);
            comboBoxEncoding.IsEnabled = !isDifSylk || !UseDefaultSystemEncoding;
        }

        protected override void LocalizeSettings()
        {
            labelType.Text = Loc.GetCleaned("Export", "Type");
            labelSeparator.Text = Loc.GetCleaned("Export", "Separator");
            labelDataExportMode.Text = Loc.GetCleaned("Export", "DataExportMode");
            labelEncoding.Text = Loc.GetCleaned("Export", "Encoding");
            labelCodePage.Text = Loc.GetCleaned("Export", "Encoding");
            checkBoxSkipColumnHeaders.Content = StiLocalization.Get("Export", "SkipColumnHeaders").Replace("&", "_");
            checkBoxUseDefaultSystemEncoding.Content = StiLocalization.Get("Export", "UseDefaultSystemEncoding").Replace("&", "_");
            checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly").Replace("&", "_");

            var mode = comboBoxDataExportMode.SelectedIndex;
            comboBoxDataExportMode.Items.Clear();
            comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "DataOnly"));
            comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "DataAndHeadersFooters"));
            comboBoxDataExportMode.Items.Add(StiLocalization.Get("Export", "AllBands"));
            comboBoxDataExportMode.SelectedIndex = mode;
        }

        public override StiExportFormat GetExportFormat()
        {
            return ExportFormat;
        }

        public override StiExportService GetExportService()
        {
            switch (ExportFormat)
            {
                case StiExportFormat.Dbf: return new StiDbfExportService();
                case StiExportFormat.Dif: return new StiDifExportService();
                case StiExportFormat.Sylk: return new StiSylkExportService();
                case StiExportFormat.Xml: return new StiXmlExportService();
                case StiExportFormat.Json: return new StiJsonExportService();
                default: return new StiCsvExportService();
            }
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiCsvExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var dataSettings = settings as StiDataExportSettings;
            if (dataSettings == null) return;

            PagesRange = dataSettings.PageRange;
            ExportFormat = dataSettings.GetExportFormat();
            Separator = dataSettings.Separator;
            SkipColumnHeaders = dataSettings.SkipColumnHeaders;
            DataExportMode = dataSettings.DataExportMode;
            Encoding = dataSettings.Encoding;
            CodePage = dataSettings.CodePage;
            UseDefaultSystemEncoding = dataSettings.UseDefaultSystemEncoding;
            ExportDataOnly = dataSettings.ExportDataOnly;
            CheckState();
        }

        public override StiExportSettings GetExportSettings()
        {
            StiDataExportSettings settings;
            switch (ExportFormat)
            {
                case StiExportFormat.Dbf: settings = new StiDbfExportSettings(); break;
                case StiExportFormat.Dif: settings = new StiDifExportSettings(); break;
                case StiExportFormat.Sylk: settings = new StiSylkExportSettings(); break;
                case StiExportFormat.Xml: settings = new StiXmlExportSettings(); break;
                case StiExportFormat.Json: settings = new StiJsonExportSettings(); break;
                default: settings = new StiCsvExportSettings(); break;
            }
            settings.PageRange = PagesRange;
            settings.Separator = Separator;
            settings.SkipColumnHeaders = SkipColumnHeaders;
            settings.DataExportMode = DataExportMode;
            settings.Encoding = Encoding;
            settings.CodePage = CodePage;
            settings.UseDefaultSystemEncoding = UseDefaultSystemEncoding;
            settings.ExportDataOnly = ExportDataOnly;
            return settings;
        }
        #endregion

        public StiDataGroupExportSetupControl()
        {
            var encodings = new object[codePages.Length];
            for (int index = 0; index < codePages.Length; index++)
            {
                try
                {
                    encodings[index] = Encoding.GetEncoding(codePages[index]).EncodingName;
                }
                catch
                {
                    encodings[index] = codePages[index].ToString();
                }
            }
            var dbfNames = new object[dbfCodePages.Length];
            for (int index = 0; index < dbfCodePages.Length; index++)
                dbfNames[index] = dbfCodePages[index].ToString();

            comboBoxType = Store("Type", AddRow(labelType, CreateComboBox("CSV", "DBF", "DIF", "SYLK", "XML", "JSON")));
            textBoxSeparator = Store("Separator", AddRow(labelSeparator, new StiTextBox()));
            checkBoxSkipColumnHeaders = Store("SkipColumnHeaders", AddRow(null, new CheckBoxInfo()));
            comboBoxDataExportMode = Store("DataExportMode", AddRow(labelDataExportMode, CreateComboBox()));
            comboBoxEncoding = Store("Encoding", AddRow(labelEncoding, CreateComboBox(encodings)));
            checkBoxUseDefaultSystemEncoding = Store("UseDefaultSystemEncoding", AddRow(null, new CheckBoxInfo()));
            comboBoxCodePage = Store("CodePage", AddRow(labelCodePage, CreateComboBox(dbfNames)));
            checkBoxExportDataOnly = Store("ExportDataOnly", AddRow(null, new CheckBoxInfo()));
            Init();

            comboBoxType.SelectionChanged += (sender, e) => CheckState();
            checkBoxUseDefaultSystemEncoding.Click += (sender, e) => CheckState();
        }
    }
}
