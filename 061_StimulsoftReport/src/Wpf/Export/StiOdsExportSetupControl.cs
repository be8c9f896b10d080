using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the OpenDocument Calc export (written from its callers, the ODS setup window and the
    /// scheduler's export settings window): the images' resolution and quality.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiOdsExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        #endregion

        #region Properties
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
        }

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Ods;
        }

        public override StiExportService GetExportService()
        {
            return new StiOdsExportService();
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiOdsExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var odsSettings = settings as StiOdsExportSettings;
            if (odsSettings == null) return;

            PagesRange = odsSettings.PageRange;
            Resolution = odsSettings.ImageResolution;
            ImageQuality = odsSettings.ImageQuality;
        }

        public override StiExportSettings GetExportSettings()
        {
            return new StiOdsExportSettings
            {
                PageRange = PagesRange,
                ImageResolution = Resolution,
                ImageQuality = ImageQuality
            };
        }
        #endregion

        public StiOdsExportSetupControl()
        {
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            Init();
        }
    }
}
