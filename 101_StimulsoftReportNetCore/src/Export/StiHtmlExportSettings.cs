namespace Stimulsoft.Report.NetCore.Export
{
    /// <summary>
    /// The settings of the HTML export that the client sends (filled from its JSON by StiNetCoreViewer.GetExportSettings).
    /// </summary>
    public class StiHtmlExportSettings : StiPageRangeExportSettings
    {
        #region Methods

        public override StiExportFormat GetExportFormat()
        {
            return HtmlType == StiHtmlType.Html5 ? StiExportFormat.Html5 : StiExportFormat.Html;
        }

        #endregion

        #region Properties

        public StiHtmlType HtmlType { get; set; } = StiHtmlType.Html;

        public StiHtmlExportMode ExportMode { get; set; } = StiHtmlExportMode.Table;

        public StiHtmlExportQuality ExportQuality { get; set; } = StiHtmlExportQuality.High;

        public StiHtmlExportBookmarksMode BookmarksMode { get; set; } = StiHtmlExportBookmarksMode.All;

        public StiHtmlChartType ChartType { get; set; } = StiHtmlChartType.AnimatedVector;

        public StiHorAlignment PageHorAlignment { get; set; } = StiHorAlignment.Left;

        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        public double ImageResolution { get; set; } = 100;

        public float ImageQuality { get; set; } = 0.75f;

        public double Zoom { get; set; } = 1;

        public bool AddPageBreaks { get; set; } = true;

        #endregion
    }
}
