using System.Globalization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the image exports (written from its caller, the scheduler's export settings window):
    /// the type (PNG, JPEG, GIF, BMP, TIFF, PCX, EMF, SVG, SVGZ), the zoom, the resolution, the colour format
    /// with its dithering, the TIFF compression, the cut edges and one file a page.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiImageGroupExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        private static readonly StiImageType[] types = { StiImageType.Png, StiImageType.Jpeg, StiImageType.Gif, StiImageType.Bmp, StiImageType.Tiff, StiImageType.Pcx, StiImageType.Emf, StiImageType.Svg, StiImageType.Svgz };
        private static readonly string[] zooms = { "0.25", "0.5", "0.75", "1", "1.25", "1.5", "2" };

        private TextBlockInfo labelType = new TextBlockInfo();
        private TextBlockInfo labelZoom = new TextBlockInfo();
        private TextBlockInfo labelImageResolution = new TextBlockInfo();
        private TextBlockInfo labelImageFormat = new TextBlockInfo();
        private TextBlockInfo labelMonochromeDitheringType = new TextBlockInfo();
        private TextBlockInfo labelTiffCompressionScheme = new TextBlockInfo();
        internal StiComboBox comboBoxType;
        internal StiComboBox comboBoxZoom;
        internal StiComboBox comboBoxImageResolution;
        internal StiComboBox comboBoxImageFormat;
        internal StiComboBox comboBoxMonochromeDitheringType;
        internal StiComboBox comboBoxTiffCompressionScheme;
        internal CheckBoxInfo checkBoxCutEdges;
        internal CheckBoxInfo checkBoxMultipleFiles;
        #endregion

        #region Properties
        public StiImageType ImageType
        {
            get => comboBoxType.SelectedIndex > 0 ? types[comboBoxType.SelectedIndex] : StiImageType.Png;
            set => comboBoxType.SelectedIndex = System.Math.Max(0, System.Array.IndexOf(types, value));
        }

        public double ImageZoom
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

        public int Resolution
        {
            get => (int)GetResolution(comboBoxImageResolution);
            set => SetResolution(comboBoxImageResolution, value);
        }

        public StiImageFormat ImageFormat
        {
            get => comboBoxImageFormat.SelectedIndex == 1 ? StiImageFormat.Grayscale :
                comboBoxImageFormat.SelectedIndex == 2 ? StiImageFormat.Monochrome : StiImageFormat.Color;
            set => comboBoxImageFormat.SelectedIndex = value == StiImageFormat.Grayscale ? 1 : value == StiImageFormat.Monochrome ? 2 : 0;
        }

        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get => comboBoxMonochromeDitheringType.SelectedIndex == 0 ? StiMonochromeDitheringType.None :
                comboBoxMonochromeDitheringType.SelectedIndex == 2 ? StiMonochromeDitheringType.Ordered : StiMonochromeDitheringType.FloydSteinberg;
            set => comboBoxMonochromeDitheringType.SelectedIndex = value == StiMonochromeDitheringType.None ? 0 : value == StiMonochromeDitheringType.Ordered ? 2 : 1;
        }

        /// <summary>
        /// The members of the compression scheme, in their order (Default first).
        /// </summary>
        public StiTiffCompressionScheme TiffCompressionScheme
        {
            get => comboBoxTiffCompressionScheme.SelectedIndex >= 0 ? (StiTiffCompressionScheme)(comboBoxTiffCompressionScheme.SelectedIndex + 1) : StiTiffCompressionScheme.Default;
            set => comboBoxTiffCompressionScheme.SelectedIndex = (int)value - 1;
        }

        public bool CutEdges
        {
            get => checkBoxCutEdges.IsChecked == true;
            set => checkBoxCutEdges.IsChecked = value;
        }

        public bool MultipleFiles
        {
            get => checkBoxMultipleFiles.IsChecked == true;
            set => checkBoxMultipleFiles.IsChecked = value;
        }
        #endregion

        #region Methods
        private void CheckState()
        {
            var type = ImageType;
            var isVector = type == StiImageType.Emf || type == StiImageType.Svg || type == StiImageType.Svgz;
            SetRowVisible(comboBoxImageResolution, !isVector);
            SetRowVisible(comboBoxImageFormat, !isVector);
            SetRowVisible(comboBoxMonochromeDitheringType, !isVector);
            SetRowVisible(comboBoxTiffCompressionScheme, type == StiImageType.Tiff);
            comboBoxMonochromeDitheringType.IsEnabled = ImageFormat == StiImageFormat.Monochrome;
        }

        protected override void LocalizeSettings()
        {
            labelType.Text = Loc.GetCleaned("Export", "Type");
            labelZoom.Text = Loc.GetCleaned("Export", "Scale");
            labelImageResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat");
            labelMonochromeDitheringType.Text = Loc.GetCleaned("Export", "MonochromeDitheringType");
            labelTiffCompressionScheme.Text = Loc.GetCleaned("Export", "TiffCompressionScheme");
            checkBoxCutEdges.Content = StiLocalization.Get("Export", "ImageCutEdges").Replace("&", "_");
            checkBoxMultipleFiles.Content = StiLocalization.Get("Export", "MultipleFiles").Replace("&", "_");

            var format = comboBoxImageFormat.SelectedIndex;
            comboBoxImageFormat.Items.Clear();
            comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "ImageColor"));
            comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "ImageGrayscale"));
            comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "ImageMonochrome"));
            comboBoxImageFormat.SelectedIndex = format;

            var dithering = comboBoxMonochromeDitheringType.SelectedIndex;
            comboBoxMonochromeDitheringType.Items.Clear();
            comboBoxMonochromeDitheringType.Items.Add(StiLocalization.Get("Export", "None"));
            comboBoxMonochromeDitheringType.Items.Add("Floyd-Steinberg");
            comboBoxMonochromeDitheringType.Items.Add(StiLocalization.Get("Export", "Ordered"));
            comboBoxMonochromeDitheringType.SelectedIndex = dithering;
        }

        public override StiExportFormat GetExportFormat()
        {
            return GetExportSettings().GetExportFormat();
        }

        public override StiExportService GetExportService()
        {
            switch (ImageType)
            {
                case StiImageType.Jpeg: return new StiJpegExportService();
                case StiImageType.Gif: return new StiGifExportService();
                case StiImageType.Bmp: return new StiBmpExportService();
                case StiImageType.Tiff: return new StiTiffExportService();
                case StiImageType.Pcx: return new StiPcxExportService();
                case StiImageType.Emf: return new StiEmfExportService();
                case StiImageType.Svg: return new StiSvgExportService();
                case StiImageType.Svgz: return new StiSvgzExportService();
                default: return new StiPngExportService();
            }
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiPngExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var imageSettings = settings as StiImageExportSettings;
            if (imageSettings == null) return;

            PagesRange = imageSettings.PageRange;
            ImageType = imageSettings.ImageType;
            ImageZoom = imageSettings.ImageZoom;
            Resolution = imageSettings.ImageResolution;
            ImageFormat = imageSettings.ImageFormat;
            MonochromeDitheringType = imageSettings.DitheringType;
            TiffCompressionScheme = imageSettings.TiffCompressionScheme;
            CutEdges = imageSettings.CutEdges;
            MultipleFiles = imageSettings.MultipleFiles;
            CheckState();
        }

        public override StiExportSettings GetExportSettings()
        {
            StiImageExportSettings settings;
            switch (ImageType)
            {
                case StiImageType.Jpeg: settings = new StiJpegExportSettings(); break;
                case StiImageType.Gif: settings = new StiGifExportSettings(); break;
                case StiImageType.Bmp: settings = new StiBmpExportSettings(); break;
                case StiImageType.Tiff: settings = new StiTiffExportSettings(); break;
                case StiImageType.Pcx: settings = new StiPcxExportSettings(); break;
                case StiImageType.Emf: settings = new StiEmfExportSettings(); break;
                case StiImageType.Svg: settings = new StiSvgExportSettings(); break;
                case StiImageType.Svgz: settings = new StiSvgzExportSettings(); break;
                default: settings = new StiPngExportSettings(); break;
            }
            settings.PageRange = PagesRange;
            settings.ImageZoom = ImageZoom;
            settings.ImageResolution = Resolution;
            settings.ImageFormat = ImageFormat;
            settings.DitheringType = MonochromeDitheringType;
            settings.TiffCompressionScheme = TiffCompressionScheme;
            settings.CutEdges = CutEdges;
            settings.MultipleFiles = MultipleFiles;
            return settings;
        }
        #endregion

        public StiImageGroupExportSetupControl()
        {
            comboBoxType = Store("Type", AddRow(labelType, CreateComboBox("PNG", "JPEG", "GIF", "BMP", "TIFF", "PCX", "EMF", "SVG", "SVGZ")));
            comboBoxZoom = Store("Zoom", AddRow(labelZoom, CreateComboBox(zooms)));
            comboBoxImageResolution = Store("ImageResolution", AddRow(labelImageResolution, CreateResolutionComboBox()));
            comboBoxImageFormat = Store("ImageFormat", AddRow(labelImageFormat, CreateComboBox()));
            comboBoxMonochromeDitheringType = Store("DitheringType", AddRow(labelMonochromeDitheringType, CreateComboBox()));
            comboBoxTiffCompressionScheme = Store("TiffCompressionScheme", AddRow(labelTiffCompressionScheme, CreateComboBox("Default", "LZW", "CCITT3", "CCITT4", "RLE", "None")));
            checkBoxCutEdges = Store("CutEdges", AddRow(null, new CheckBoxInfo()));
            checkBoxMultipleFiles = Store("MultipleFiles", AddRow(null, new CheckBoxInfo()));
            Init();

            comboBoxType.SelectionChanged += (sender, e) => CheckState();
            comboBoxImageFormat.SelectionChanged += (sender, e) => CheckState();
        }
    }
}
