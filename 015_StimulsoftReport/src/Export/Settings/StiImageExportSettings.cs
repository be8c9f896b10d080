namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the image exports; ImageType chooses the file format.
    /// </summary>
    public class StiImageExportSettings : StiPageRangeExportSettings, IStiImageExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the file format.
        /// </summary>
        public StiImageType ImageType { get; set; } = StiImageType.Png;

        /// <summary>
        /// Gets or sets the zoom of the pages.
        /// </summary>
        public double ImageZoom { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the resolution of the images (dots an inch at zoom 1).
        /// </summary>
        public int ImageResolution { get; set; } = 100;

        /// <summary>
        /// Gets or sets whether the margins of the pages are cut off.
        /// </summary>
        public bool CutEdges { get; set; }

        /// <summary>
        /// Gets or sets the colors of the image.
        /// </summary>
        public StiImageFormat ImageFormat { get; set; } = StiImageFormat.Color;

        /// <summary>
        /// Gets or sets whether each page is a file of its own (in a zip archive when the export
        /// writes one stream); else the pages stand one under the other in one image, or on the
        /// pages of one TIFF file.
        /// </summary>
        public bool MultipleFiles { get; set; }

        /// <summary>
        /// Gets or sets how a monochrome image gives the shades of gray.
        /// </summary>
        public StiMonochromeDitheringType DitheringType { get; set; } = StiMonochromeDitheringType.FloydSteinberg;

        /// <summary>
        /// Gets or sets the compression of TIFF files.
        /// </summary>
        public StiTiffCompressionScheme TiffCompressionScheme { get; set; } = StiTiffCompressionScheme.Default;

        /// <summary>
        /// Gets or sets whether the image files are packed into a zip archive.
        /// </summary>
        public bool CompressToArchive { get; set; }
        #endregion

        public override StiExportFormat GetExportFormat()
        {
            switch (ImageType)
            {
                case StiImageType.Bmp: return StiExportFormat.ImageBmp;
                case StiImageType.Gif: return StiExportFormat.ImageGif;
                case StiImageType.Jpeg: return StiExportFormat.ImageJpeg;
                case StiImageType.Pcx: return StiExportFormat.ImagePcx;
                case StiImageType.Tiff: return StiExportFormat.ImageTiff;
                case StiImageType.Emf: return StiExportFormat.ImageEmf;
                case StiImageType.Svg: return StiExportFormat.ImageSvg;
                case StiImageType.Svgz: return StiExportFormat.ImageSvgz;
                default: return StiExportFormat.ImagePng;
            }
        }

        public StiImageExportSettings()
        {
        }

        protected StiImageExportSettings(StiImageType imageType)
        {
            this.ImageType = imageType;
        }
    }
}
