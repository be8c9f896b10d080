using System.Collections;
using System.Drawing;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The options of the MVC mobile viewer that its controls read: its id and the name of its client object, the
    /// theme, the toolbar (visibility, buttons, colors, font, alignment), the export formats of the save menu and the
    /// layout of the pages.
    /// </summary>
    public class StiMvcMobileViewerOptions
    {
        public string ViewerID { get; set; } = "MvcMobileViewer";
        public string jsObject => "js" + ViewerID + ".";
        public bool isTouchDevice { get; set; } = true;
        public Hashtable forms { get; } = new Hashtable();

        public StiTheme Theme { get; set; } = StiTheme.Office2013;
        public Unit Height { get; set; } = Unit.Percentage(100);
        public bool FullScreen { get; set; }
        public bool ScrollbarsMode { get; set; }
        public bool RightToLeft { get; set; }
        public StiContentAlignment PageAlignment { get; set; } = StiContentAlignment.Default;

        public bool ToolbarVisible { get; set; } = true;
        public bool ToolbarShadowVisible { get; set; } = true;
        public StiContentAlignment ToolbarAlignment { get; set; } = StiContentAlignment.Default;
        public Color ToolbarBackgroundColor { get; set; } = Color.FromArgb(232, 232, 232);
        public Color ToolbarFontColor { get; set; } = Color.FromArgb(32, 32, 32);
        public string ToolbarFontFamily { get; set; } = "Arial";

        public bool ShowButtonPrint { get; set; } = true;
        public bool ShowButtonSave { get; set; } = true;
        public bool ShowButtonBookmarks { get; set; } = true;
        public bool ShowButtonParameters { get; set; } = true;
        public bool ShowButtonFirstPage { get; set; } = true;
        public bool ShowButtonPrevPage { get; set; } = true;
        public bool ShowButtonNextPage { get; set; } = true;
        public bool ShowButtonLastPage { get; set; } = true;
        public bool ShowCurrentPageControl { get; set; } = true;
        public bool ShowButtonZoom { get; set; } = true;
        public bool ShowButtonViewMode { get; set; } = true;
        public bool ShowButtonDesign { get; set; }
        public bool ShowButtonAbout { get; set; } = true;

        public bool ShowExportToDocument { get; set; } = true;
        public bool ShowExportToPdf { get; set; } = true;
        public bool ShowExportToXps { get; set; } = true;
        public bool ShowExportToPowerPoint { get; set; } = true;
        public bool ShowExportToHtml { get; set; } = true;
        public bool ShowExportToMht { get; set; } = true;
        public bool ShowExportToText { get; set; } = true;
        public bool ShowExportToRtf { get; set; } = true;
        public bool ShowExportToWord2007 { get; set; } = true;
        public bool ShowExportToOdt { get; set; } = true;
        public bool ShowExportToExcel { get; set; } = true;
        public bool ShowExportToExcelXml { get; set; } = true;
        public bool ShowExportToExcel2007 { get; set; } = true;
        public bool ShowExportToOds { get; set; } = true;
        public bool ShowExportToCsv { get; set; } = true;
        public bool ShowExportToDbf { get; set; } = true;
        public bool ShowExportToXml { get; set; } = true;
        public bool ShowExportToDif { get; set; } = true;
        public bool ShowExportToSylk { get; set; } = true;
        public bool ShowExportToImageBmp { get; set; } = true;
        public bool ShowExportToImageGif { get; set; } = true;
        public bool ShowExportToImageJpeg { get; set; } = true;
        public bool ShowExportToImagePcx { get; set; } = true;
        public bool ShowExportToImagePng { get; set; } = true;
        public bool ShowExportToImageTiff { get; set; } = true;
        public bool ShowExportToImageMetafile { get; set; } = true;
        public bool ShowExportToImageSvg { get; set; } = true;
        public bool ShowExportToImageSvgz { get; set; } = true;
    }
}
