using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
// The formats of the data export (the dictionary holds another StiDataType).
using StiDataType = Stimulsoft.Report.Export.StiDataType;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The web viewer of reports: an ASP.NET control that shows the rendered report as HTML under a toolbar (pages,
    /// zoom, view mode, print, save in the export formats, parameters). The toolbar talks to the control through
    /// callbacks (page, zoom, view mode, parameters: the answer is the new HTML of the report) and postbacks (print
    /// and save: the answer is the exported report).
    /// </summary>
    [ToolboxData("<{0}:DorlaRelViewer runat=server></{0}:DorlaRelViewer>")]
    [ToolboxBitmap(typeof(DorlaRelViewer), "Images.DorlaRelViewer.bmp")]
    public partial class DorlaRelViewer : WebControl, INamingContainer, IPostBackEventHandler, ICallbackEventHandler
    {
        #region Fields
        private StiReport report;
        private string callbackResult = string.Empty;
        internal StiExportFormat defaultSaveType = StiExportFormat.None;
        #endregion

        #region Properties.Report
        /// <summary>
        /// Gets or sets the report which the viewer shows. The report is kept in the cache of the server between the
        /// requests of the page.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report
        {
            get
            {
                if (report == null && Page != null)
                    report = Page.Cache[ReportGuid] as StiReport;

                return report;
            }
            set
            {
                report = value;
                if (Page == null) return;

                if (value == null)
                    Page.Cache.Remove(ReportGuid);
                else
                    Page.Cache.Insert(ReportGuid, value, null, Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority.Normal, null);
            }
        }

        /// <summary>
        /// Gets the key under which the report and the state of the viewer are kept between the requests of the page.
        /// </summary>
        [Browsable(false)]
        public string ReportGuid
        {
            get
            {
                var guid = ViewState["ReportGuid"] as string;
                if (guid == null)
                {
                    guid = Guid.NewGuid().ToString("N");
                    ViewState["ReportGuid"] = guid;
                }
                return guid;
            }
        }

        /// <summary>
        /// Gets or sets how long the report is kept on the server after the last request.
        /// </summary>
        [Category("Behavior")]
        public TimeSpan ServerTimeout { get; set; } = new TimeSpan(0, 20, 0);

        /// <summary>
        /// Gets or sets the index (from 0) of the page which the viewer shows.
        /// </summary>
        [Browsable(false)]
        public int CurrentPage
        {
            get => State.PageIndex;
            set => State.PageIndex = value;
        }
        #endregion

        #region Properties.View
        /// <summary>
        /// Gets or sets whether the toolbar talks to the viewer through callbacks; otherwise it posts the page back.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool IsAjax { get; set; } = true;

        /// <summary>
        /// Gets or sets the zoom of the report in percent.
        /// </summary>
        [DefaultValue(100f)]
        [Category("Appearance")]
        public float ZoomPercent
        {
            get => State.Zoom;
            set => State.Zoom = value;
        }

        /// <summary>
        /// Gets or sets whether the viewer shows one page or the whole report.
        /// </summary>
        [DefaultValue(DorlaRelViewMode.OnePage)]
        [Category("Appearance")]
        public DorlaRelViewMode ViewMode
        {
            get => State.ViewMode;
            set => State.ViewMode = value;
        }

        [DefaultValue(DorlaRelViewerTheme.Office2007Blue)]
        [Category("Appearance")]
        public DorlaRelViewerTheme Theme { get; set; } = DorlaRelViewerTheme.Office2007Blue;

        [Category("Appearance")]
        public Color ToolBarBackColor { get; set; } = Color.FromArgb(0xe2, 0xf4, 0xfd);

        [DefaultValue("Arial")]
        [Category("Appearance")]
        public string DropDownMenuFontFamily { get; set; } = "Arial";

        [DefaultValue(true)]
        [Category("Appearance")]
        public bool ShowMenuAnimation { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the parameters panel is shown for the variables which are requested from the user.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool RequestPanelVisible { get; set; } = true;

        [DefaultValue("MM/dd/yyyy")]
        [Category("Behavior")]
        public string DatePickerFormat { get; set; } = "MM/dd/yyyy";

        [DefaultValue(StiDatePickerDefaultDate.FromReport)]
        [Category("Behavior")]
        public StiDatePickerDefaultDate DatePickerDefaultDate { get; set; } = StiDatePickerDefaultDate.FromReport;

        [DefaultValue(StiPrintDestination.Default)]
        [Category("Behavior")]
        public StiPrintDestination PrintDestination { get; set; } = StiPrintDestination.Default;

        /// <summary>
        /// Gets or sets how long, in seconds, a page lets the viewer's client wait for an answer (the Navigator site
        /// sets the server's RequestTimeoutViewer); the toolbar's callbacks are ASP.NET's, which do not limit it.
        /// </summary>
        [DefaultValue(30)]
        [Category("Behavior")]
        public int RequestTimeout { get; set; } = 30;

        /// <summary>
        /// Gets or sets the language file that a page names for the viewer (the Navigator site's "Localization/&lt;name&gt;.xml");
        /// the viewer's texts are those of the language loaded for the application (StiLocalization).
        /// </summary>
        [DefaultValue(null)]
        [Category("Appearance")]
        public string Localization { get; set; }
        #endregion

        #region Properties.Export
        /// <summary>
        /// Gets or sets whether the export settings form is shown before saving.
        /// </summary>
        [DefaultValue(false)]
        [Category("Export")]
        public bool ShowExportDialog { get; set; }

        /// <summary>
        /// Gets or sets the format which the save list of the toolbar selects first (None: the first format of the list).
        /// </summary>
        [DefaultValue(StiExportFormat.None)]
        [Category("Export")]
        public StiExportFormat DefaultSaveType
        {
            get => defaultSaveType;
            set => defaultSaveType = value;
        }

        [Category("Export")] public bool ShowExportToDocument { get; set; } = true;
        [Category("Export")] public bool ShowExportToPdf { get; set; } = true;
        [Category("Export")] public bool ShowExportToXps { get; set; } = true;
        [Category("Export")] public bool ShowExportToPowerPoint { get; set; } = true;
        [Category("Export")] public bool ShowExportToHtml { get; set; } = true;
        [Category("Export")] public bool ShowExportToMht { get; set; } = true;
        [Category("Export")] public bool ShowExportToText { get; set; } = true;
        [Category("Export")] public bool ShowExportToRtf { get; set; } = true;
        [Category("Export")] public bool ShowExportToWord2007 { get; set; } = true;
        [Category("Export")] public bool ShowExportToOdt { get; set; } = true;
        [Category("Export")] public bool ShowExportToExcel { get; set; } = true;
        [Category("Export")] public bool ShowExportToExcelXml { get; set; } = true;
        [Category("Export")] public bool ShowExportToExcel2007 { get; set; } = true;
        [Category("Export")] public bool ShowExportToOds { get; set; } = true;
        [Category("Export")] public bool ShowExportToCsv { get; set; } = true;
        [Category("Export")] public bool ShowExportToDbf { get; set; } = true;
        [Category("Export")] public bool ShowExportToXml { get; set; } = true;
        [Category("Export")] public bool ShowExportToDif { get; set; } = true;
        [Category("Export")] public bool ShowExportToSylk { get; set; } = true;
        [Category("Export")] public bool ShowExportToBmp { get; set; } = true;
        [Category("Export")] public bool ShowExportToGif { get; set; } = true;
        [Category("Export")] public bool ShowExportToJpeg { get; set; } = true;
        [Category("Export")] public bool ShowExportToPcx { get; set; } = true;
        [Category("Export")] public bool ShowExportToPng { get; set; } = true;
        [Category("Export")] public bool ShowExportToTiff { get; set; } = true;
        [Category("Export")] public bool ShowExportToMetafile { get; set; } = true;
        [Category("Export")] public bool ShowExportToSvg { get; set; } = true;
        [Category("Export")] public bool ShowExportToSvgz { get; set; } = true;

        [Category("Export")] public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;
        [Category("Export")] public float ImageQuality { get; set; } = 0.75f;
        [Category("Export")] public int ImageResolution { get; set; } = 100;
        [Category("Export")] public StiHtmlExportMode HtmlExportMode { get; set; } = StiHtmlExportMode.Table;
        [Category("Export")] public StiPdfImageCompressionMethod PdfImageCompressionMethod { get; set; } = StiPdfImageCompressionMethod.Jpeg;
        [Category("Export")] public bool PdfStandardFonts { get; set; }
        [Category("Export")] public bool PdfEmbeddedFonts { get; set; } = true;
        [Category("Export")] public bool PdfUseUnicode { get; set; } = true;
        [Category("Export")] public StiRtfExportMode RtfExportMode { get; set; } = StiRtfExportMode.Table;
        [Category("Export")] public bool ExcelUseOnePageHeaderAndFooter { get; set; }
        [Category("Export")] public bool ExcelPageBreaks { get; set; }
        [Category("Export")] public bool ExportDataOnly { get; set; }
        [Category("Export")] public Encoding CsvEncoding { get; set; } = Encoding.UTF8;
        [Category("Export")] public string CsvSeparator { get; set; } = ";";
        [Category("Export")] public StiDbfCodePages DbfCodePages { get; set; } = StiDbfCodePages.NoDefine;
        #endregion

        #region Events
        /// <summary>
        /// Occurs before the report is exported (saved or printed); the arguments hold the export settings.
        /// </summary>
        public event StiExportDataEventHandler ReportExport;

        protected virtual void OnReportExport(StiExportDataEventArgs e)
        {
            ReportExport?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when the viewer has no report after the page's load (none set, none in the cache); the handler gives
        /// it from the request's parameters.
        /// </summary>
        public event StiReportDataEventHandler GetReport;

        protected virtual void OnGetReport(StiReportDataEventArgs e)
        {
            GetReport?.Invoke(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (GetReport == null || Page == null || DesignMode || Report != null) return;

            var args = new StiReportDataEventArgs(StiRequestParamsHelper.Get(), null);
            OnGetReport(args);
            if (args.Report != null) Report = args.Report;
        }
        #endregion

        #region Methods.Localization and images
        /// <summary>
        /// Returns the text of the viewer's interface in the current language.
        /// </summary>
        public string GetLocalization(string category, string key)
        {
            return StiLocalization.Get(category, key);
        }

        /// <summary>
        /// Returns the address under which the viewer sends its pictures; the name of a picture is put after it.
        /// </summary>
        public string GetImageUrl()
        {
            return GetResourceUrl("stimulsoft_image", string.Empty);
        }

        /// <summary>
        /// Returns the address of the picture; a themed picture is taken from the folder of the viewer's theme.
        /// </summary>
        public string GetImageUrl(string imageName, bool themed)
        {
            return GetImageUrl() + (themed ? Theme + "." : string.Empty) + imageName;
        }

        /// <summary>
        /// Returns the address of the picture, as a CSS url(...) value when asked (for background pictures).
        /// </summary>
        public string GetImageUrl(string imageName, bool themed, bool cssUrl)
        {
            var url = GetImageUrl(imageName, themed);
            return cssUrl ? $"url({url})" : url;
        }

        private string GetResourceUrl(string key, string value)
        {
            var path = Page != null && HttpContext.Current != null ? Page.Request.Path : string.Empty;
            return $"{path}?{key}={value}";
        }
        #endregion

        #region Methods.Create
        protected override void CreateChildControls()
        {
            Controls.Clear();

            var toolbar = new Panel { ID = "Toolbar", CssClass = "stiToolbar" };
            toolbar.BackColor = ToolBarBackColor;
            Controls.Add(toolbar);

            var buttons = new Table { CellPadding = 0, CellSpacing = 2 };
            var row = new TableRow();
            buttons.Rows.Add(row);
            toolbar.Controls.Add(buttons);

            void AddTool(Control control)
            {
                var cell = new TableCell();
                cell.Controls.Add(control);
                row.Cells.Add(cell);
            }

            if (IsAjax)
            {
                AddTool(new StiPrintMenu(this));
                AddTool(new StiSaveMenu(this));
            }
            else
            {
                AddTool(new StiPrintToolButton(this));
                AddTool(new StiSaveToolButton(this));
                AddTool(new StiSaveTypeList(this));
            }

            AddTool(new StiFirstToolButton(this));
            AddTool(new StiPrevToolButton(this));
            AddTool(new StiNextToolButton(this));
            AddTool(new StiLastToolButton(this));

            if (IsAjax)
            {
                AddTool(new StiZoomMenu(this));
                AddTool(new StiViewModeMenu(this));
            }
            else
                AddTool(new StiZoomList(this));

            AddTool(new StiParametersToolButton(this));

            var variables = GetRequestFromUserVariables();
            if (variables.Count > 0)
            {
                var panel = new StiRequestFromUserPanel(this, variables, Report) { ID = "RequestPanel" };
                Controls.Add(panel);
            }

            if (ShowExportDialog)
                Controls.Add(new StiExportSettingsPanel(this) { ID = "ExportSettings" });
        }

        /// <summary>
        /// The variables of the report whose values are requested from the user.
        /// </summary>
        private ArrayList GetRequestFromUserVariables()
        {
            var variables = new ArrayList();
            if (Report == null) return variables;

            foreach (StiVariable variable in Report.Dictionary.Variables)
            {
                if (variable.RequestFromUser) variables.Add(variable);
            }
            return variables;
        }
        #endregion

        #region Methods.Render
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null || DesignMode) return;

            Page.ClientScript.RegisterClientScriptInclude(typeof(DorlaRelViewer), "DorlaRelViewerScript", GetResourceUrl("stimulsoft_script", "viewer.js"));
            var style = $"<link rel=\"stylesheet\" type=\"text/css\" href=\"{GetResourceUrl("stimulsoft_style", "viewer.css")}\" />";
            Page.ClientScript.RegisterClientScriptBlock(typeof(DorlaRelViewer), "DorlaRelViewerStyle", style, false);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.RenderContents(writer);

            writer.Write($"<div id=\"{ClientID}_ReportPanel\" class=\"stiReportPanel\">");
            writer.Write(GetReportHtml());
            writer.Write("</div>");
        }

        /// <summary>
        /// Returns the HTML of the page which the viewer shows (of all pages in the whole report mode), at the zoom of
        /// the viewer. The report is rendered first when it was not.
        /// </summary>
        public string GetReportHtml()
        {
            var report = Report;
            if (report == null) return string.Empty;

            if (!report.IsRendered)
                report.Render(false);

            var pageCount = report.RenderedPages.Count;
            if (pageCount == 0) return string.Empty;
            CurrentPage = Math.Max(0, Math.Min(CurrentPage, pageCount - 1));

            var settings = new StiHtmlExportSettings
            {
                Zoom = ZoomPercent / 100d,
                ExportMode = HtmlExportMode,
                ImageFormat = ImageFormat,
                ImageQuality = ImageQuality,
                ImageResolution = ImageResolution,
                PageRange = ViewMode == DorlaRelViewMode.OnePage ? new StiPagesRange(CurrentPage) : new StiPagesRange()
            };

            using (var stream = new MemoryStream())
            {
                var service = new StiHtmlExportService { RenderAsDocument = false };
                service.ExportHtml(report, stream, settings);
                return Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }
        #endregion

        #region Methods.Export
        /// <summary>
        /// Returns the settings of the export to the format, taken from the export properties of the viewer.
        /// </summary>
        public StiExportSettings GetExportSettings(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf:
                    return new StiPdfExportSettings
                    {
                        ImageQuality = ImageQuality,
                        ImageResolution = ImageResolution,
                        ImageCompressionMethod = PdfImageCompressionMethod,
                        StandardPdfFonts = PdfStandardFonts,
                        EmbeddedFonts = PdfEmbeddedFonts,
                        UseUnicode = PdfUseUnicode
                    };

                case StiExportFormat.Xps: return new StiXpsExportSettings();
                case StiExportFormat.Ppt2007: return new StiPpt2007ExportSettings();

                case StiExportFormat.Html:
                case StiExportFormat.Mht:
                    var html = format == StiExportFormat.Mht ? new StiMhtExportSettings() : new StiHtmlExportSettings();
                    html.ExportMode = HtmlExportMode;
                    html.ImageFormat = ImageFormat;
                    html.ImageQuality = ImageQuality;
                    html.ImageResolution = ImageResolution;
                    return html;

                case StiExportFormat.Text: return new StiTxtExportSettings();
                case StiExportFormat.Rtf: return new StiRtfExportSettings { ExportMode = RtfExportMode };
                case StiExportFormat.Word2007: return new StiWord2007ExportSettings();
                case StiExportFormat.Odt: return new StiOdtExportSettings();
                case StiExportFormat.Ods: return new StiOdsExportSettings();

                case StiExportFormat.Excel:
                case StiExportFormat.ExcelXml:
                case StiExportFormat.Excel2007:
                    return new StiExcelExportSettings
                    {
                        ExcelType = format == StiExportFormat.Excel2007 ? StiExcelType.Excel2007 :
                            format == StiExportFormat.ExcelXml ? StiExcelType.ExcelXml : StiExcelType.ExcelBinary,
                        UseOnePageHeaderAndFooter = ExcelUseOnePageHeaderAndFooter,
                        ExportPageBreaks = ExcelPageBreaks,
                        DataExportMode = ExportDataOnly ? StiDataExportMode.Data : StiDataExportMode.AllBands,
                        ImageQuality = ImageQuality,
                        ImageResolution = ImageResolution
                    };

                case StiExportFormat.Csv:
                case StiExportFormat.Dbf:
                case StiExportFormat.Xml:
                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                    return new StiDataExportSettings
                    {
                        DataType = format == StiExportFormat.Dbf ? StiDataType.Dbf :
                            format == StiExportFormat.Xml ? StiDataType.Xml :
                            format == StiExportFormat.Dif ? StiDataType.Dif :
                            format == StiExportFormat.Sylk ? StiDataType.Sylk : StiDataType.Csv,
                        Encoding = CsvEncoding,
                        UseDefaultSystemEncoding = false,
                        Separator = CsvSeparator,
                        CodePage = DbfCodePages,
                        ExportDataOnly = ExportDataOnly
                    };

                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImagePng:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                    return new StiImageExportSettings
                    {
                        ImageType = GetImageType(format),
                        ImageResolution = ImageResolution
                    };
            }
            return null;
        }

        private static StiImageType GetImageType(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.ImageBmp: return StiImageType.Bmp;
                case StiExportFormat.ImageGif: return StiImageType.Gif;
                case StiExportFormat.ImageJpeg: return StiImageType.Jpeg;
                case StiExportFormat.ImagePcx: return StiImageType.Pcx;
                case StiExportFormat.ImageTiff: return StiImageType.Tiff;
                case StiExportFormat.ImageEmf: return StiImageType.Emf;
                case StiExportFormat.ImageSvg: return StiImageType.Svg;
                case StiExportFormat.ImageSvgz: return StiImageType.Svgz;
                default: return StiImageType.Png;
            }
        }

        /// <summary>
        /// Sends the report exported to the format as the answer to the request (the rendered document for Document).
        /// </summary>
        public void ExportReport(StiExportFormat format)
        {
            var report = Report;
            if (report == null) return;
            if (!report.IsRendered) report.Render(false);

            if (format == StiExportFormat.Document)
            {
                var data = report.SaveDocumentToByteArray();
                StiReportResponse.ResponseBuffer(data, "application/octet-stream", false, GetReportFileName(report) + ".mdc", true);
                return;
            }

            var settings = GetExportSettings(format);
            OnReportExport(new StiExportDataEventArgs(report, settings));

            switch (format)
            {
                case StiExportFormat.Pdf: StiReportResponse.ResponseAsPdf(Page, report, true, (StiPdfExportSettings)settings); break;
                case StiExportFormat.Xps: StiReportResponse.ResponseAsXps(Page, report, true, (StiXpsExportSettings)settings); break;
                case StiExportFormat.Ppt2007: StiReportResponse.ResponseAsPpt(Page, report, true, (StiPpt2007ExportSettings)settings); break;
                case StiExportFormat.Html: StiReportResponse.ResponseAsHtml(Page, report, true, (StiHtmlExportSettings)settings, null); break;
                case StiExportFormat.Mht: StiReportResponse.ResponseAsMht(Page, report, true, (StiHtmlExportSettings)settings); break;
                case StiExportFormat.Text: StiReportResponse.ResponseAsText(Page, report, (StiTxtExportSettings)settings); break;
                case StiExportFormat.Rtf: StiReportResponse.ResponseAsRtf(Page, report, true, (StiRtfExportSettings)settings); break;
                case StiExportFormat.Word2007: StiReportResponse.ResponseAsWord2007(Page, report, (StiWord2007ExportSettings)settings); break;
                case StiExportFormat.Odt: StiReportResponse.ResponseAsOdt(Page, report, (StiOdtExportSettings)settings); break;
                case StiExportFormat.Excel: StiReportResponse.ResponseAsXls(Page, report, (StiExcelExportSettings)settings); break;
                case StiExportFormat.ExcelXml: StiReportResponse.ResponseAsXlsXml(Page, report, (StiExcelExportSettings)settings); break;
                case StiExportFormat.Excel2007: StiReportResponse.ResponseAsExcel2007(Page, report, (StiExcelExportSettings)settings); break;
                case StiExportFormat.Ods: StiReportResponse.ResponseAsOds(Page, report, (StiOdsExportSettings)settings); break;
                case StiExportFormat.Csv: StiReportResponse.ResponseAsCsv(Page, report, (StiDataExportSettings)settings); break;
                case StiExportFormat.Dbf: StiReportResponse.ResponseAsDbf(Page, report, true, (StiDataExportSettings)settings); break;
                case StiExportFormat.Xml: StiReportResponse.ResponseAsXml(Page, report); break;
                case StiExportFormat.Dif: StiReportResponse.ResponseAsDif(Page, report, true, (StiDataExportSettings)settings); break;
                case StiExportFormat.Sylk: StiReportResponse.ResponseAsSylk(Page, report, true, (StiDataExportSettings)settings); break;
                case StiExportFormat.ImageBmp: StiReportResponse.ResponseAsBmp(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageGif: StiReportResponse.ResponseAsGif(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageJpeg: StiReportResponse.ResponseAsJpeg(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImagePcx: StiReportResponse.ResponseAsPcx(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImagePng: StiReportResponse.ResponseAsPng(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageTiff: StiReportResponse.ResponseAsTiff(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageEmf: StiReportResponse.ResponseAsMetafile(Page, report, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageSvg: StiReportResponse.ResponseAsSvg(Page, report, true, (StiImageExportSettings)settings); break;
                case StiExportFormat.ImageSvgz: StiReportResponse.ResponseAsSvgz(Page, report, true, (StiImageExportSettings)settings); break;
            }
        }

        private static string GetReportFileName(StiReport report)
        {
            return !string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportAlias : report.ReportName;
        }
        #endregion

        public DorlaRelViewer()
        {
            this.Width = Unit.Pixel(800);
        }
    }
}
