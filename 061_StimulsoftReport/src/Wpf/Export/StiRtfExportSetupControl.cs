using System.Drawing.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the RTF export (written from its callers, the RTF setup window and the scheduler's
    /// export settings window): the layout mode (table or frames), page headers and footers, the empty space
    /// at the bottom, and the images' resolution, quality and format.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiRtfExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private TextBlockInfo labelExportMode = new TextBlockInfo();
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        private TextBlockInfo labelImageFormat = new TextBlockInfo();
        internal StiComboBox comboBoxExportMode;
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        internal StiComboBox comboBoxImageFormat;
        internal CheckBoxInfo checkBoxUsePageHeadersAndFooters;
        internal CheckBoxInfo checkBoxRemoveEmptySpaceAtBottom;
        #endregion

        #region Properties
        public StiRtfExportMode ExportMode
        {
            get => comboBoxExportMode.SelectedIndex == 1 ? StiRtfExportMode.Frame : StiRtfExportMode.Table;
            set => comboBoxExportMode.SelectedIndex = value == StiRtfExportMode.Frame ? 1 : 0;
        }

        public bool UsePageHeadersAndFooters
        {
            get => checkBoxUsePageHeadersAndFooters.IsChecked == true;
            set => checkBoxUsePageHeadersAndFooters.IsChecked = value;
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get => checkBoxRemoveEmptySpaceAtBottom.IsChecked == true;
            set => checkBoxRemoveEmptySpaceAtBottom.IsChecked = value;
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

        /// <summary>
        /// JPEG (index 0) or PNG (index 1).
        /// </summary>
        public ImageFormat ImageFormat
        {
            get => comboBoxImageFormat.SelectedIndex == 1 ? ImageFormat.Png : ImageFormat.Jpeg;
            set => comboBoxImageFormat.SelectedIndex = ImageFormat.Png.Equals(value) ? 1 : 0;
        }
        #endregion

        #region Methods
        protected override void LocalizeSettings()
        {
            labelExportMode.Text = Loc.GetCleaned("Export", "ExportMode");
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat");
            checkBoxUsePageHeadersAndFooters.Content = StiLocalization.Get("Export", "UsePageHeadersAndFooters").Replace("&", "_");
            checkBoxRemoveEmptySpaceAtBottom.Content = StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom").Replace("&", "_");

            var mode = comboBoxExportMode.SelectedIndex;
            comboBoxExportMode.Items.Clear();
            comboBoxExportMode.Items.Add(StiLocalization.Get("Export", "ExportModeTable"));
            comboBoxExportMode.Items.Add(StiLocalization.Get("Export", "ExportModeFrame"));
            comboBoxExportMode.SelectedIndex = mode;
        }

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Rtf;
        }

        public override StiExportService GetExportService()
        {
            return new StiRtfExportService();
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiRtfExportSettings { RemoveEmptySpaceAtBottom = StiOptions.Export.RichText.RemoveEmptySpaceAtBottom };
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var rtfSettings = settings as StiRtfExportSettings;
            if (rtfSettings == null) return;

            PagesRange = rtfSettings.PageRange;
            ExportMode = rtfSettings.ExportMode;
            UsePageHeadersAndFooters = rtfSettings.UsePageHeadersAndFooters;
            RemoveEmptySpaceAtBottom = rtfSettings.RemoveEmptySpaceAtBottom;
            Resolution = rtfSettings.ImageResolution;
            ImageQuality = rtfSettings.ImageQuality;
            ImageFormat = rtfSettings.StoreImagesAsPng ? ImageFormat.Png : ImageFormat.Jpeg;
        }

        public override StiExportSettings GetExportSettings()
        {
            return new StiRtfExportSettings
            {
                PageRange = PagesRange,
                ExportMode = ExportMode,
                UsePageHeadersAndFooters = UsePageHeadersAndFooters,
                RemoveEmptySpaceAtBottom = RemoveEmptySpaceAtBottom,
                ImageResolution = Resolution,
                ImageQuality = ImageQuality,
                StoreImagesAsPng = ImageFormat.Png.Equals(ImageFormat)
            };
        }
        #endregion

        public StiRtfExportSetupControl()
        {
            comboBoxExportMode = Store("ExportMode", AddRow(labelExportMode, CreateComboBox()));
            checkBoxUsePageHeadersAndFooters = Store("UsePageHeadersAndFooters", AddRow(null, new CheckBoxInfo()));
            checkBoxRemoveEmptySpaceAtBottom = Store("RemoveEmptySpaceAtBottom", AddRow(null, new CheckBoxInfo()));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            comboBoxImageFormat = Store("ImageFormat", AddRow(labelImageFormat, CreateComboBox("JPEG", "PNG")));
            Init();
        }
    }
}
