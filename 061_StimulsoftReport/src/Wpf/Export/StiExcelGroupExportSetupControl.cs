using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the Excel exports (written from its caller, the scheduler's export settings window):
    /// the type (Excel 2007, Excel XML, Excel 97-2003), the data only or all bands, the objects' formatting, one
    /// page header and footer, each page on a sheet of its own, the page breaks, and the images' resolution and
    /// quality.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiExcelGroupExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private TextBlockInfo labelType = new TextBlockInfo();
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        internal StiComboBox comboBoxType;
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        internal CheckBoxInfo checkBoxExportDataOnly;
        internal CheckBoxInfo checkBoxExportObjectFormatting;
        internal CheckBoxInfo checkBoxUseOnePageHeaderAndFooter;
        internal CheckBoxInfo checkBoxExportEachPageToSheet;
        internal CheckBoxInfo checkBoxExportPageBreaks;
        #endregion

        #region Properties
        /// <summary>
        /// Excel 2007, Excel XML or Excel 97-2003, in the list's order.
        /// </summary>
        public StiExportFormat ExportFormat
        {
            get => comboBoxType.SelectedIndex == 1 ? StiExportFormat.ExcelXml : comboBoxType.SelectedIndex == 2 ? StiExportFormat.Excel : StiExportFormat.Excel2007;
            set => comboBoxType.SelectedIndex = value == StiExportFormat.ExcelXml ? 1 : value == StiExportFormat.Excel ? 2 : 0;
        }

        public bool ExportDataOnly
        {
            get => checkBoxExportDataOnly.IsChecked == true;
            set => checkBoxExportDataOnly.IsChecked = value;
        }

        public bool ExportObjectFormatting
        {
            get => checkBoxExportObjectFormatting.IsChecked == true;
            set => checkBoxExportObjectFormatting.IsChecked = value;
        }

        public bool UseOnePageHeaderAndFooter
        {
            get => checkBoxUseOnePageHeaderAndFooter.IsChecked == true;
            set => checkBoxUseOnePageHeaderAndFooter.IsChecked = value;
        }

        public bool ExportEachPageToSheet
        {
            get => checkBoxExportEachPageToSheet.IsChecked == true;
            set => checkBoxExportEachPageToSheet.IsChecked = value;
        }

        public bool ExportPageBreaks
        {
            get => checkBoxExportPageBreaks.IsChecked == true;
            set => checkBoxExportPageBreaks.IsChecked = value;
        }

        public float Resolution
        {
            get => GetResolution(comboBoxImageResolution);
            set => SetResolution(comboBoxImageResolution, value);
        }

        public float ImageQuality
        {
            get => GetQuality(comboBoxImageQuality);
            set => SetQuality(comboBoxImageQuality, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The data only leaves out the formatting, the page headers and the page breaks.
        /// </summary>
        private void CheckState()
        {
            var dataOnly = ExportDataOnly;
            checkBoxExportObjectFormatting.IsEnabled = dataOnly;
            checkBoxUseOnePageHeaderAndFooter.IsEnabled = !dataOnly;
            checkBoxExportPageBreaks.IsEnabled = !dataOnly;
        }

        protected override void LocalizeSettings()
        {
            labelType.Text = Loc.GetCleaned("Export", "Type");
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly").Replace("&", "_");
            checkBoxExportObjectFormatting.Content = StiLocalization.Get("Export", "ExportObjectFormatting").Replace("&", "_");
            checkBoxUseOnePageHeaderAndFooter.Content = StiLocalization.Get("Export", "UseOnePageHeaderAndFooter").Replace("&", "_");
            checkBoxExportEachPageToSheet.Content = StiLocalization.Get("Export", "ExportEachPageToSheet").Replace("&", "_");
            checkBoxExportPageBreaks.Content = StiLocalization.Get("Export", "ExportPageBreaks").Replace("&", "_");
        }

        public override StiExportFormat GetExportFormat()
        {
            return ExportFormat;
        }

        public override StiExportService GetExportService()
        {
            switch (ExportFormat)
            {
                case StiExportFormat.ExcelXml: return new StiExcelXmlExportService();
                case StiExportFormat.Excel: return new StiExcelExportService();
                default: return new StiExcel2007ExportService();
            }
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiExcel2007ExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var excelSettings = settings as StiExcelExportSettings;
            if (excelSettings == null) return;

            PagesRange = excelSettings.PageRange;
            ExportFormat = excelSettings.GetExportFormat();
            ExportDataOnly = excelSettings.ExportDataOnly;
            ExportObjectFormatting = excelSettings.ExportObjectFormatting;
            UseOnePageHeaderAndFooter = excelSettings.UseOnePageHeaderAndFooter;
            ExportEachPageToSheet = excelSettings.ExportEachPageToSheet;
            ExportPageBreaks = excelSettings.ExportPageBreaks;
            Resolution = excelSettings.ImageResolution;
            ImageQuality = excelSettings.ImageQuality;
            CheckState();
        }

        public override StiExportSettings GetExportSettings()
        {
            StiExcelExportSettings settings;
            switch (ExportFormat)
            {
                case StiExportFormat.ExcelXml: settings = new StiExcelXmlExportSettings(); break;
                case StiExportFormat.Excel: settings = new StiExcelExportSettings(); break;
                default: settings = new StiExcel2007ExportSettings(); break;
            }
            settings.PageRange = PagesRange;
            settings.ExportDataOnly = ExportDataOnly;
            settings.ExportObjectFormatting = ExportObjectFormatting;
            settings.UseOnePageHeaderAndFooter = UseOnePageHeaderAndFooter;
            settings.ExportEachPageToSheet = ExportEachPageToSheet;
            settings.ExportPageBreaks = ExportPageBreaks;
            settings.ImageResolution = Resolution;
            settings.ImageQuality = ImageQuality;
            return settings;
        }
        #endregion

        public StiExcelGroupExportSetupControl()
        {
            comboBoxType = Store("Type", AddRow(labelType, CreateComboBox("Microsoft Excel 2007", "Microsoft Excel XML", "Microsoft Excel 97-2003")));
            checkBoxExportDataOnly = Store("ExportDataOnly", AddRow(null, new CheckBoxInfo()));
            checkBoxExportObjectFormatting = Store("ExportObjectFormatting", AddRow(null, new CheckBoxInfo()));
            checkBoxUseOnePageHeaderAndFooter = Store("UseOnePageHeaderAndFooter", AddRow(null, new CheckBoxInfo()));
            checkBoxExportEachPageToSheet = Store("ExportEachPageToSheet", AddRow(null, new CheckBoxInfo()));
            checkBoxExportPageBreaks = Store("ExportPageBreaks", AddRow(null, new CheckBoxInfo()));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            Init();

            checkBoxExportDataOnly.Click += (sender, e) => CheckState();
        }
    }
}
