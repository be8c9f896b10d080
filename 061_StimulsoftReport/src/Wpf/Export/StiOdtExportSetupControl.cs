using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the OpenDocument Writer export (written from its callers, the ODT setup window and the
    /// scheduler's export settings window): page headers and footers, the empty space at the bottom, and the
    /// images' resolution and quality.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiOdtExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        internal CheckBoxInfo checkBoxUsePageHeadersAndFooters;
        internal CheckBoxInfo checkBoxRemoveEmptySpaceAtBottom;
        #endregion

        #region Properties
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
        #endregion

        #region Methods
        protected override void LocalizeSettings()
        {
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            checkBoxUsePageHeadersAndFooters.Content = StiLocalization.Get("Export", "UsePageHeadersAndFooters").Replace("&", "_");
            checkBoxRemoveEmptySpaceAtBottom.Content = StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom").Replace("&", "_");
        }

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Odt;
        }

        public override StiExportService GetExportService()
        {
            return new StiOdtExportService();
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiOdtExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var odtSettings = settings as StiOdtExportSettings;
            if (odtSettings == null) return;

            PagesRange = odtSettings.PageRange;
            UsePageHeadersAndFooters = odtSettings.UsePageHeadersAndFooters;
            RemoveEmptySpaceAtBottom = odtSettings.RemoveEmptySpaceAtBottom;
            Resolution = odtSettings.ImageResolution;
            ImageQuality = odtSettings.ImageQuality;
        }

        public override StiExportSettings GetExportSettings()
        {
            return new StiOdtExportSettings
            {
                PageRange = PagesRange,
                UsePageHeadersAndFooters = UsePageHeadersAndFooters,
                RemoveEmptySpaceAtBottom = RemoveEmptySpaceAtBottom,
                ImageResolution = Resolution,
                ImageQuality = ImageQuality
            };
        }
        #endregion

        public StiOdtExportSetupControl()
        {
            checkBoxUsePageHeadersAndFooters = Store("UsePageHeadersAndFooters", AddRow(null, new CheckBoxInfo()));
            checkBoxRemoveEmptySpaceAtBottom = Store("RemoveEmptySpaceAtBottom", AddRow(null, new CheckBoxInfo()));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            Init();
        }
    }
}
