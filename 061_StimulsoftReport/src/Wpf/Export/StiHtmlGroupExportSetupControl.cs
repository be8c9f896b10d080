using System.Drawing.Imaging;
using System.Globalization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the HTML exports (written from its caller, the scheduler's export settings window):
    /// the type (HTML, HTML5, MHT), for HTML and MHT the zoom, the layout mode, the page breaks and (HTML) the
    /// images embedded in the page, for HTML5 the images' resolution and quality and the continuous pages;
    /// the image format for all. In the scheduler's mode the result is one file: the images are embedded
    /// and the choice is hidden.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiHtmlGroupExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private static readonly string[] zooms = { "0.25", "0.5", "0.75", "1", "1.25", "1.5", "2" };
        private bool isSchedulerMode;

        private TextBlockInfo labelType = new TextBlockInfo();
        private TextBlockInfo labelZoom = new TextBlockInfo();
        private TextBlockInfo labelExportMode = new TextBlockInfo();
        private TextBlockInfo labelImageFormat = new TextBlockInfo();
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageQuality = new TextBlockInfo();
        internal StiComboBox comboBoxType;
        internal StiComboBox comboBoxZoom;
        internal StiComboBox comboBoxExportMode;
        internal StiComboBox comboBoxImageFormat;
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageQuality;
        internal CheckBoxInfo checkBoxAddPageBreaks;
        internal CheckBoxInfo checkBoxEmbeddedImages;
        internal CheckBoxInfo checkBoxContinuousPages;
        #endregion

        #region Properties
        /// <summary>
        /// HTML, HTML5 or MHT, in the list's order.
        /// </summary>
        public StiExportFormat ExportFormat
        {
            get => comboBoxType.SelectedIndex == 1 ? StiExportFormat.Html5 : comboBoxType.SelectedIndex == 2 ? StiExportFormat.Mht : StiExportFormat.Html;
            set => comboBoxType.SelectedIndex = value == StiExportFormat.Html5 ? 1 : value == StiExportFormat.Mht ? 2 : 0;
        }

        public double Zoom
        {
            get
            {
                double zoom;
                return double.TryParse(comboBoxZoom.SelectedItem as string, NumberStyles.Float, CultureInfo.InvariantCulture, out zoom) ? zoom : 1d;
            }
            set
            {
                var index = System.Array.IndexOf(zooms, value.ToString(CultureInfo.InvariantCulture));
                comboBoxZoom.SelectedIndex = index >= 0 ? index : 3;
            }
        }

        /// <summary>
        /// Table, span or div, in the list's order.
        /// </summary>
        public StiHtmlExportMode ExportMode
        {
            get => comboBoxExportMode.SelectedIndex == 1 ? StiHtmlExportMode.Span : comboBoxExportMode.SelectedIndex == 2 ? StiHtmlExportMode.Div : StiHtmlExportMode.Table;
            set => comboBoxExportMode.SelectedIndex = value == StiHtmlExportMode.Span ? 1 : value == StiHtmlExportMode.Div ? 2 : 0;
        }

        /// <summary>
        /// PNG, JPEG, GIF or BMP, in the list's order.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get
            {
                switch (comboBoxImageFormat.SelectedIndex)
                {
                    case 1: return ImageFormat.Jpeg;
                    case 2: return ImageFormat.Gif;
                    case 3: return ImageFormat.Bmp;
                    default: return ImageFormat.Png;
                }
            }
            set
            {
                comboBoxImageFormat.SelectedIndex = ImageFormat.Jpeg.Equals(value) ? 1 : ImageFormat.Gif.Equals(value) ? 2 : ImageFormat.Bmp.Equals(value) ? 3 : 0;
            }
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

        public bool AddPageBreaks
        {
            get => checkBoxAddPageBreaks.IsChecked == true;
            set => checkBoxAddPageBreaks.IsChecked = value;
        }

        public bool UseEmbeddedImages
        {
            get => isSchedulerMode || checkBoxEmbeddedImages.IsChecked == true;
            set => checkBoxEmbeddedImages.IsChecked = value;
        }

        public bool ContinuousPages
        {
            get => checkBoxContinuousPages.IsChecked == true;
            set => checkBoxContinuousPages.IsChecked = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The scheduler writes the HTML to one file: its images go into the page, so the choice is hidden.
        /// </summary>
        public void ActivateSchedulerMode()
        {
            isSchedulerMode = true;
            CheckState();
        }

        private void CheckState()
        {
            var format = ExportFormat;
            var isHtml5 = format == StiExportFormat.Html5;
            SetRowVisible(comboBoxZoom, !isHtml5);
            SetRowVisible(comboBoxExportMode, !isHtml5);
            SetRowVisible(checkBoxAddPageBreaks, !isHtml5);
            SetRowVisible(checkBoxEmbeddedImages, format == StiExportFormat.Html && !isSchedulerMode);
            SetRowVisible(comboBoxImageResolution, isHtml5);
            SetRowVisible(comboBoxImageQuality, isHtml5);
            SetRowVisible(checkBoxContinuousPages, isHtml5);
        }

        protected override void LocalizeSettings()
        {
            labelType.Text = Loc.GetCleaned("Export", "Type");
            labelZoom.Text = Loc.GetCleaned("Export", "Scale");
            labelExportMode.Text = Loc.GetCleaned("Export", "ExportMode");
            labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat");
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            checkBoxAddPageBreaks.Content = StiLocalization.Get("Export", "AddPageBreaks").Replace("&", "_");
            checkBoxEmbeddedImages.Content = StiLocalization.Get("Export", "EmbeddedImageData").Replace("&", "_");
            checkBoxContinuousPages.Content = StiLocalization.Get("Export", "ContinuousPages").Replace("&", "_");
        }

        public override StiExportFormat GetExportFormat()
        {
            return ExportFormat;
        }

        public override StiExportService GetExportService()
        {
            switch (ExportFormat)
            {
                case StiExportFormat.Html5: return new StiHtml5ExportService();
                case StiExportFormat.Mht: return new StiMhtExportService();
                default: return new StiHtmlExportService();
            }
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiHtmlExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var htmlSettings = settings as StiHtmlExportSettings;
            if (htmlSettings == null) return;

            PagesRange = htmlSettings.PageRange;
            ExportFormat = htmlSettings.GetExportFormat();
            Zoom = htmlSettings.Zoom;
            ExportMode = htmlSettings.ExportMode;
            ImageFormat = htmlSettings.ImageFormat;
            Resolution = htmlSettings.ImageResolution;
            ImageQuality = htmlSettings.ImageQuality;
            AddPageBreaks = htmlSettings.AddPageBreaks;
            UseEmbeddedImages = htmlSettings.UseEmbeddedImages;
            ContinuousPages = htmlSettings.ContinuousPages;
            CheckState();
        }

        public override StiExportSettings GetExportSettings()
        {
            StiHtmlExportSettings settings;
            switch (ExportFormat)
            {
                case StiExportFormat.Html5:
                    settings = new StiHtml5ExportSettings
                    {
                        ImageResolution = Resolution,
                        ImageQuality = ImageQuality,
                        ContinuousPages = ContinuousPages
                    };
                    break;

                case StiExportFormat.Mht:
                    settings = new StiMhtExportSettings
                    {
                        Zoom = Zoom,
                        ExportMode = ExportMode,
                        AddPageBreaks = AddPageBreaks
                    };
                    break;

                default:
                    settings = new StiHtmlExportSettings
                    {
                        Zoom = Zoom,
                        ExportMode = ExportMode,
                        AddPageBreaks = AddPageBreaks,
                        UseEmbeddedImages = UseEmbeddedImages
                    };
                    break;
            }
            settings.PageRange = PagesRange;
            settings.ImageFormat = ImageFormat;
            return settings;
        }
        #endregion

        public StiHtmlGroupExportSetupControl()
        {
            comboBoxType = Store("Type", AddRow(labelType, CreateComboBox("HTML", "HTML5", "MHT")));
            comboBoxZoom = Store("Zoom", AddRow(labelZoom, CreateComboBox(zooms)));
            comboBoxExportMode = Store("ExportMode", AddRow(labelExportMode, CreateComboBox("Table", "Span", "Div")));
            comboBoxImageFormat = Store("ImageFormat", AddRow(labelImageFormat, CreateComboBox("PNG", "JPEG", "GIF", "BMP")));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageQuality = Store("ImageQuality", AddRow(labelImageQuality, CreateQualityComboBox()));
            checkBoxAddPageBreaks = Store("AddPageBreaks", AddRow(null, new CheckBoxInfo()));
            checkBoxEmbeddedImages = Store("UseEmbeddedImages", AddRow(null, new CheckBoxInfo()));
            checkBoxContinuousPages = Store("ContinuousPages", AddRow(null, new CheckBoxInfo()));
            Init();

            comboBoxType.SelectionChanged += (sender, e) => CheckState();
        }
    }
}
