using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.Mobile
{
    /// <summary>
    /// The mobile viewer: an ASP.NET control with a toolbar of large buttons (StiToolBar), its menus (print, save, zoom,
    /// view mode), the parameters and bookmarks panels and the report panel, which the viewer's client fills with the
    /// pages that it asks for. The report is kept in the server's cache under a key that the page gives the client;
    /// the client's requests name the viewer ("stimulsoft_mobileviewer" = its ClientID), the key ("stimulsoft_key") and
    /// an action ("stimulsoft_action"): the buttons of the pages (FirstPage, PrevPage, NextPage, LastPage, GoToPage with
    /// "stimulsoft_page"), the zoom (Zoom25…Zoom200), the view mode (ViewModeOnePage, ViewModeWholeReport), GetPages (what
    /// the viewer shows now), Submit (the values of the parameters panel, "stimulsoft_variables" as JSON: the report is
    /// rendered again with them); each is answered with JSON: the pages shown as the HTML of the engine's HTML export, their
    /// count, the page number and the zoom. The save and print actions (Actions.SavePdf…, PrintPdf, PrintWithPreview,
    /// PrintWithoutPreview) are answered with the exported report; GetParameters with the variables that the report
    /// requests from the user (name, alias, value). Its script, styles and pictures are served by the
    /// viewer itself ("stimulsoft_resource").
    /// </summary>
    [ToolboxData("<{0}:StiMobileViewer runat=server></{0}:StiMobileViewer>")]
    public class StiMobileViewer : WebControl, INamingContainer
    {
        #region Properties.Toolbar
        [DefaultValue(true)] public bool ShowToolBar { get; set; } = true;
        [DefaultValue(true)] public bool ShowPrintButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowSave { get; set; } = true;
        [DefaultValue(true)] public bool ShowBookmarksButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowParametersButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowFirstButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowPrevButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowNextButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowLastButton { get; set; } = true;
        [DefaultValue(true)] public bool ShowCurrentPage { get; set; } = true;
        [DefaultValue(true)] public bool ShowZoom { get; set; } = true;
        [DefaultValue(true)] public bool ShowViewMode { get; set; } = true;
        [DefaultValue(false)] public bool ShowDesignButton { get; set; }
        [DefaultValue(true)] public bool ShowAboutButton { get; set; } = true;

        public Color ToolBarBackColor { get; set; } = Color.Empty;
        public Color ToolbarFontColor { get; set; } = Color.Empty;
        [DefaultValue("Arial")] public string ToolbarFontFamily { get; set; } = "Arial";
        [DefaultValue(StiContentAlignment.Default)] public StiContentAlignment ToolbarAlignment { get; set; } = StiContentAlignment.Default;
        [DefaultValue(StiContentAlignment.Default)] public StiContentAlignment ContentAlignment { get; set; } = StiContentAlignment.Default;

        [DefaultValue(false)] public bool RightToLeft { get; set; }
        [DefaultValue(false)] public bool FullScreen { get; set; }
        [DefaultValue(false)] public bool ScrollbarsMode { get; set; }
        [DefaultValue(0)] public int BookmarksTreeHeight { get; set; }
        #endregion

        #region Properties.Exports
        [DefaultValue(true)] public bool ShowExportToDocument { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToPdf { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToXps { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToPowerPoint { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToHtml { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToMht { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToText { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToRtf { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToWord2007 { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToOdt { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToExcel { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToExcelXml { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToExcel2007 { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToOds { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToCsv { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToDbf { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToXml { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToDif { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToSylk { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToBmp { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToGif { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToJpeg { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToPcx { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToPng { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToTiff { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToMetafile { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToSvg { get; set; } = true;
        [DefaultValue(true)] public bool ShowExportToSvgz { get; set; } = true;
        #endregion

        #region Properties.Report
        /// <summary>
        /// Minutes that the report is kept in the server's cache after its last request.
        /// </summary>
        [DefaultValue(20)] public int ServerTimeout { get; set; } = 20;

        private string cacheKey;
        /// <summary>
        /// The key of the report in the server's cache: the one that the request names, else a new one.
        /// </summary>
        [Browsable(false)]
        public string CacheKey
        {
            get
            {
                if (cacheKey == null)
                    cacheKey = HttpContext.Current?.Request.QueryString["stimulsoft_key"] ?? Guid.NewGuid().ToString("N");
                return cacheKey;
            }
        }

        private StiReport report;
        [Browsable(false)]
        public StiReport Report
        {
            get
            {
                if (report == null && HttpContext.Current != null)
                    report = GetState()?.Report;
                return report;
            }
            set
            {
                report = value;
                if (HttpContext.Current != null)
                    SaveState(value != null ? new State { Report = value } : null);
            }
        }

        /// <summary>
        /// What the viewer shows: the report, its page, zoom and view mode (kept in the cache under CacheKey).
        /// </summary>
        private class State
        {
            public StiReport Report;
            public int PageNumber;
            public int Zoom = 100;
            public bool WholeReport;
        }

        private State GetState() => HttpContext.Current.Cache["StiMobileViewer_" + CacheKey] as State;

        private void SaveState(State state)
        {
            var key = "StiMobileViewer_" + CacheKey;
            if (state == null) HttpContext.Current.Cache.Remove(key);
            else HttpContext.Current.Cache.Insert(key, state, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(ServerTimeout));
        }
        #endregion

        #region Methods.Resources
        /// <summary>
        /// The URL of a picture of the viewer (served by the viewer itself: a blank placeholder, as no part holds them).
        /// </summary>
        public string GetImageUrl(string imageName, bool isFullPath)
        {
            var path = HttpContext.Current?.Request.Url.AbsolutePath ?? string.Empty;
            return path + "?stimulsoft_resource=" + HttpUtility.UrlEncode(imageName);
        }

        private static readonly byte[] BlankImage =
        {
            0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00, 0x01, 0x00, 0x80, 0x00, 0x00, 0xFF, 0xFF, 0xFF,
            0x00, 0x00, 0x00, 0x21, 0xF9, 0x04, 0x01, 0x00, 0x00, 0x00, 0x00, 0x2C, 0x00, 0x00, 0x00, 0x00,
            0x01, 0x00, 0x01, 0x00, 0x00, 0x02, 0x02, 0x44, 0x01, 0x00, 0x3B
        };

        private static byte[] GetResource(string name)
        {
            using (var stream = typeof(StiMobileViewer).Assembly.GetManifestResourceStream("Stimulsoft.Report.Mobile." + name))
            using (var memory = new MemoryStream())
            {
                stream?.CopyTo(memory);
                return memory.ToArray();
            }
        }
        #endregion

        #region Methods.Requests
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page == null || HttpContext.Current == null) return;

            var query = Page.Request.QueryString;
            var resource = query["stimulsoft_resource"];
            if (resource != null)
            {
                if (resource == "StiMobileViewer.js")
                    StiReportResponse.ResponseBuffer(GetResource("Scripts.StiMobileViewer.js"), "text/javascript", true, null, false);
                else if (resource == "StiMobileViewer.css")
                    StiReportResponse.ResponseBuffer(GetResource("Styles.StiMobileViewer.css"), "text/css", true, null, false);
                else
                    StiReportResponse.ResponseBuffer(BlankImage, "image/gif", true, null, false);
                return;
            }

            if (query["stimulsoft_mobileviewer"] != ClientID && query["stimulsoft_mobileviewer"] != ID) return;

            var action = Page.Request.Params["stimulsoft_action"];
            if (string.IsNullOrEmpty(action)) return;

            var state = GetState();
            if (state == null || state.Report == null)
            {
                StiReportResponse.ResponseString("{\"error\":\"The report is not in the cache.\"}", "application/json", false, null, false);
                return;
            }

            var result = ProcessAction(state, action);
            SaveState(state);
            StiReportResponse.ResponseBuffer(result.Data, result.ContentType, false, result.FileName, result.ShowSaveFileDialog);
        }

        private DorlaRelActionResult ProcessAction(State state, string action)
        {
            var requestParams = new StiRequestParams { HttpContext = HttpContext.Current, Action = StiAction.ExportReport };
            var report = state.Report;

            if (action.StartsWith("Save") || action.StartsWith("Print"))
            {
                if (!report.IsRendered) report.Render(false);

                if (action == Actions.PrintWithPreview || action == Actions.PrintWithoutPreview)
                {
                    requestParams.ExportFormat = StiExportFormat.Html;
                    return StiExportsHelper.PrintReportResult(requestParams, report, StiExportsHelper.GetExportSettings(requestParams));
                }

                requestParams.ExportFormat = action == Actions.PrintPdf ? StiExportFormat.Pdf : GetSaveFormat(action);
                var settings = StiExportsHelper.GetExportSettings(requestParams);
                if (action == Actions.PrintPdf)
                    return StiExportsHelper.PrintReportResult(requestParams, report, settings);

                return StiExportsHelper.ExportReportResult(requestParams, report, settings);
            }

            // The parameters panel: the variables that the report requests from the user, and their values submitted.
            if (action == "GetParameters")
            {
                var variables = new ArrayList();
                foreach (StiVariable variable in report.Dictionary.Variables)
                {
                    if (variable.RequestFromUser)
                        variables.Add(new Hashtable { ["name"] = variable.Name, ["alias"] = variable.Alias, ["value"] = variable.Value });
                }
                return new DorlaRelActionResult(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(variables)), "application/json");
            }

            if (action == "Submit" && !report.IsDocument)
            {
                var values = JsonConvert.DeserializeObject<Hashtable>(Page.Request.Params["stimulsoft_variables"] ?? "{}");
                report = StiReportHelper.GetCompiledReport(report);
                StiVariablesHelper.ApplyReportParameters(report, values);
                report.IsRendered = false;
                state.Report = report;
                state.PageNumber = 0;
            }

            if (!report.IsRendered) report.Render(false);
            var pagesCount = report.RenderedPages.Count;

            switch (action)
            {
                case "FirstPage": state.PageNumber = 0; break;
                case "PrevPage": state.PageNumber--; break;
                case "NextPage": state.PageNumber++; break;
                case "LastPage": state.PageNumber = pagesCount - 1; break;
                case "GoToPage":
                    if (int.TryParse(Page.Request.Params["stimulsoft_page"], out var page)) state.PageNumber = page - 1;
                    break;
                case Actions.ViewModeOnePage: state.WholeReport = false; break;
                case Actions.ViewModeWholeReport: state.WholeReport = true; break;
                default:
                    if (action.StartsWith("Zoom") && int.TryParse(action.Substring(4), out var zoom) && zoom > 0) state.Zoom = zoom;
                    break;
            }
            state.PageNumber = Math.Max(0, Math.Min(state.PageNumber, pagesCount - 1));

            requestParams.Viewer.PageNumber = state.WholeReport ? -1 : state.PageNumber;
            requestParams.Viewer.Zoom = state.Zoom;
            var result = StiReportHelper.ViewerResult(requestParams, report);

            // The viewer's data names the page that it shows (-1 for the whole report): the client shows its number.
            var data = JsonConvert.DeserializeObject<Hashtable>(Encoding.UTF8.GetString(result.Data));
            data["pageNumber"] = state.PageNumber;
            data["viewMode"] = state.WholeReport ? Actions.ViewModeWholeReport : Actions.ViewModeOnePage;
            return new DorlaRelActionResult(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)), "application/json");
        }

        /// <summary>
        /// The format of a save action of the save menu (Actions.SavePdf…).
        /// </summary>
        private static StiExportFormat GetSaveFormat(string action)
        {
            switch (action)
            {
                case Actions.SaveDocument: return StiExportFormat.Document;
                case Actions.SavePdf: return StiExportFormat.Pdf;
                case Actions.SaveXps: return StiExportFormat.Xps;
                case Actions.SavePowerPoint: return StiExportFormat.Ppt2007;
                case Actions.SaveHtml: return StiExportFormat.Html;
                case Actions.SaveMht: return StiExportFormat.Mht;
                case Actions.SaveText: return StiExportFormat.Text;
                case Actions.SaveRtf: return StiExportFormat.Rtf;
                case Actions.SaveWord2007: return StiExportFormat.Word2007;
                case Actions.SaveOdt: return StiExportFormat.Odt;
                case Actions.SaveExcel: return StiExportFormat.Excel;
                case Actions.SaveExcelXml: return StiExportFormat.ExcelXml;
                case Actions.SaveExcel2007: return StiExportFormat.Excel2007;
                case Actions.SaveOds: return StiExportFormat.Ods;
                case Actions.SaveCsv: return StiExportFormat.Csv;
                case Actions.SaveDbf: return StiExportFormat.Dbf;
                case Actions.SaveXml: return StiExportFormat.Xml;
                case Actions.SaveDif: return StiExportFormat.Dif;
                case Actions.SaveSylk: return StiExportFormat.Sylk;
                case Actions.SaveBmp: return StiExportFormat.ImageBmp;
                case Actions.SaveGif: return StiExportFormat.ImageGif;
                case Actions.SaveJpeg: return StiExportFormat.ImageJpeg;
                case Actions.SavePcx: return StiExportFormat.ImagePcx;
                case Actions.SavePng: return StiExportFormat.ImagePng;
                case Actions.SaveTiff: return StiExportFormat.ImageTiff;
                case Actions.SaveMetafile: return StiExportFormat.ImageEmf;
                case Actions.SaveSvg: return StiExportFormat.ImageSvg;
                case Actions.SaveSvgz: return StiExportFormat.ImageSvgz;
                default: return StiExportFormat.Pdf;
            }
        }
        #endregion

        #region Methods.Render
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            if (ShowToolBar)
            {
                Controls.Add(new StiToolBar(this));
                Controls.Add(new StiPrintMenu(this));
                Controls.Add(new StiSaveMenu(this));
                Controls.Add(new StiZoomMenu(this));
                Controls.Add(new StiViewModeMenu(this));
            }

            Controls.Add(new StiParametersPanel(this));
            Controls.Add(new StiBookmarksPanel(this));
            Controls.Add(new StiReportPanel(this));
            Controls.Add(new StiLoadingPanel(this));
            if (ShowAboutButton) Controls.Add(new StiAboutPanel(this));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null || HttpContext.Current == null) return;

            Page.ClientScript.RegisterClientScriptInclude(typeof(StiMobileViewer), "StiMobileViewerScript", GetImageUrl("StiMobileViewer.js", false));
            Page.ClientScript.RegisterClientScriptBlock(typeof(StiMobileViewer), "StiMobileViewerStyle",
                $"<link rel=\"stylesheet\" type=\"text/css\" href=\"{GetImageUrl("StiMobileViewer.css", false)}\" />", false);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.RenderContents(writer);
            if (HttpContext.Current == null) return;

            var url = Page.Request.Url.AbsolutePath + "?stimulsoft_mobileviewer=" + HttpUtility.UrlEncode(ClientID) + "&stimulsoft_key=" + CacheKey;
            writer.Write("<script type=\"text/javascript\">");
            writer.Write($"stiMobileViewerInit(\"{ClientID}\", \"{HttpUtility.JavaScriptStringEncode(url)}\");");
            writer.Write("</script>");
        }
        #endregion

        public StiMobileViewer()
        {
            StiOptions.Configuration.IsWeb = true;
            this.Width = Unit.Percentage(100);
        }
    }
}
