#region Using directives
using System.Drawing.Imaging;
using System.Text;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the web exports (HTML, HTML5 and MHT; HtmlType chooses).
    /// </summary>
    public class StiHtmlExportSettings : StiPageRangeExportSettings, IStiHtmlExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets how the charts are asked to be written. The engine's HTML export draws every chart as an image.
        /// </summary>
        public StiHtmlChartType ChartType { get; set; } = StiHtmlChartType.AnimatedVector;

        /// <summary>
        /// Gets or sets the kind of web document.
        /// </summary>
        public StiHtmlType HtmlType { get; set; } = StiHtmlType.Html;

        /// <summary>
        /// Gets or sets the quality (0 to 1) of the JPEG images.
        /// </summary>
        public float ImageQuality { get; set; } = 0.75f;

        /// <summary>
        /// Gets or sets the resolution (dots an inch) of the images of the components.
        /// </summary>
        public float ImageResolution { get; set; } = 100f;

        /// <summary>
        /// Gets or sets the zoom of the pages (1 is a pixel a hundredth of an inch).
        /// </summary>
        public double Zoom { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the format of the images (Png, Jpeg, Gif or Bmp).
        /// </summary>
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        /// <summary>
        /// Gets or sets how the components are placed.
        /// </summary>
        public StiHtmlExportMode ExportMode { get; set; } = StiHtmlExportMode.Table;

        /// <summary>
        /// Gets or sets the precision of the table of the Table mode.
        /// </summary>
        public StiHtmlExportQuality ExportQuality { get; set; } = StiHtmlExportQuality.High;

        /// <summary>
        /// Gets or sets the encoding of the document.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StiEncodingJsonConverter))]
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Gets or sets whether a printed page break follows each page.
        /// </summary>
        public bool AddPageBreaks { get; set; } = true;

        /// <summary>
        /// Gets or sets the width in pixels of the bookmarks panel.
        /// </summary>
        public int BookmarksTreeWidth { get; set; } = 150;

        /// <summary>
        /// Gets or sets whether the bookmarks, the report or both are written.
        /// </summary>
        public StiHtmlExportBookmarksMode ExportBookmarksMode { get; set; } = StiHtmlExportBookmarksMode.All;

        /// <summary>
        /// Gets or sets whether the styles of the components are written once as classes of a
        /// style sheet (else in the style attribute of each element).
        /// </summary>
        public bool UseStylesTable { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the empty space below the last component of a page is left out.
        /// </summary>
        public bool RemoveEmptySpaceAtBottom { get; set; } = true;

        /// <summary>
        /// Gets or sets the place of the pages in the window.
        /// </summary>
        public StiHorAlignment PageHorAlignment { get; set; } = StiHorAlignment.Left;

        /// <summary>
        /// Gets or sets whether the document and its images are packed into a zip archive.
        /// </summary>
        public bool CompressToArchive { get; set; }

        /// <summary>
        /// Gets or sets whether the pages follow each other without the gaps and frames of pages.
        /// </summary>
        public bool ContinuousPages { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the images stand in the document as data URIs also in an archive.
        /// </summary>
        public bool UseEmbeddedImages { get; set; }
        #endregion

        public override StiExportFormat GetExportFormat()
        {
            switch (HtmlType)
            {
                case StiHtmlType.Html5: return StiExportFormat.Html5;
                case StiHtmlType.Mht: return StiExportFormat.Mht;
                default: return StiExportFormat.Html;
            }
        }

        public StiHtmlExportSettings()
        {
        }

        protected StiHtmlExportSettings(StiHtmlType htmlType)
        {
            this.HtmlType = htmlType;
        }
    }
}
