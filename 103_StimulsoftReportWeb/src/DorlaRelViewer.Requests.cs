using System;
using System.IO;
using System.Text;
using System.Web.Caching;
using System.Web.UI;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    public partial class DorlaRelViewer
    {
        #region State
        /// <summary>
        /// What the viewer shows: the page, the zoom and the view mode; kept in the cache of the server beside the report.
        /// </summary>
        private class ViewerState
        {
            public int PageIndex;
            public float Zoom = 100;
            public DorlaRelViewMode ViewMode = DorlaRelViewMode.OnePage;
        }

        private ViewerState state = new ViewerState();
        private bool stateCached;

        private ViewerState State
        {
            get
            {
                if (!stateCached && Page != null && HttpContextAvailable)
                {
                    var key = ReportGuid + "_State";
                    if (Page.Cache[key] is ViewerState cached)
                        state = cached;
                    else
                        Page.Cache.Insert(key, state, null, Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority.Normal, null);

                    stateCached = true;
                }
                return state;
            }
        }

        private static bool HttpContextAvailable => System.Web.HttpContext.Current != null;
        #endregion

        #region Resources
        /// <summary>
        /// A blank picture (a transparent GIF) sent for the pictures of the toolbar, which are not part of the viewer.
        /// </summary>
        private static readonly byte[] BlankImage =
        {
            0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00, 0x01, 0x00, 0x80, 0x00, 0x00, 0x00, 0x00, 0x00,
            0xFF, 0xFF, 0xFF, 0x21, 0xF9, 0x04, 0x01, 0x00, 0x00, 0x00, 0x00, 0x2C, 0x00, 0x00, 0x00, 0x00,
            0x01, 0x00, 0x01, 0x00, 0x00, 0x02, 0x02, 0x44, 0x01, 0x00, 0x3B
        };

        /// <summary>
        /// Answers the requests of the viewer's own resources (its script, its styles and its pictures).
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page == null || DesignMode) return;

            var query = Page.Request.QueryString;
            if (query["stimulsoft_image"] != null)
                StiReportResponse.ResponseBuffer(BlankImage, "image/gif", true, null, false);

            else if (query["stimulsoft_script"] != null)
                StiReportResponse.ResponseBuffer(GetResource("Scripts.DorlaRelViewer.js"), "text/javascript", true, null, false);

            else if (query["stimulsoft_style"] != null)
                StiReportResponse.ResponseBuffer(GetResource("Styles.DorlaRelViewer.css"), "text/css", true, null, false);
        }

        private static byte[] GetResource(string name)
        {
            var assembly = typeof(DorlaRelViewer).Assembly;
            using (var stream = assembly.GetManifestResourceStream("Stimulsoft.Report.Web." + name))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
        #endregion

        #region IPostBackEventHandler
        /// <summary>
        /// Answers a postback of the toolbar: print and save send the exported report; the buttons of the pages,
        /// zoom and view mode (without ajax) change what the viewer shows.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            if (string.IsNullOrEmpty(eventArgument)) return;

            if (eventArgument.StartsWith("PrintTo"))
            {
                var destination = eventArgument.Substring("PrintTo".Length);
                if (destination == StiPrintDestination.Direct.ToString())
                    PrintReport(false);
                else if (destination == StiPrintDestination.PopupWindow.ToString())
                    PrintReport(true);
                else
                    PrintReportToPdf();
                return;
            }

            switch (eventArgument)
            {
                case StiDropDownMenu.Actions.PrintPdf:
                    PrintReportToPdf();
                    return;

                case StiDropDownMenu.Actions.PrintWithPreview:
                    PrintReport(true);
                    return;

                case StiDropDownMenu.Actions.PrintWithoutPreview:
                    PrintReport(false);
                    return;
            }

            var format = GetSaveFormat(eventArgument);
            if (format != StiExportFormat.None)
            {
                ExportReport(format);
                return;
            }

            ProcessViewAction(eventArgument);
        }
        #endregion

        #region ICallbackEventHandler
        /// <summary>
        /// Takes a callback of the toolbar: a page, zoom or view mode action, or the values of the parameters panel.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith("SubmitParams"))
            {
                EnsureChildControls();
                if (FindControl("RequestPanel") is StiRequestFromUserPanel panel && Report != null)
                {
                    panel.ProcessParams(Report, eventArgument);
                    Report.Render(false);
                    CurrentPage = 0;
                }
            }
            else
                ProcessViewAction(eventArgument);

            callbackResult = GetReportHtml();
        }

        /// <summary>
        /// Returns the HTML of the report as the viewer shows it after the callback.
        /// </summary>
        public string GetCallbackResult()
        {
            return callbackResult;
        }
        #endregion

        #region Methods.Actions
        /// <summary>
        /// Changes the page, the zoom or the view mode by the name of a toolbar action.
        /// </summary>
        private void ProcessViewAction(string action)
        {
            var pageCount = Report != null && Report.IsRendered ? Report.RenderedPages.Count : 0;

            switch (action)
            {
                case "FirstPage":
                    CurrentPage = 0;
                    return;

                case "PrevPage":
                    CurrentPage = Math.Max(0, CurrentPage - 1);
                    return;

                case "NextPage":
                    CurrentPage = Math.Min(Math.Max(0, pageCount - 1), CurrentPage + 1);
                    return;

                case "LastPage":
                    CurrentPage = Math.Max(0, pageCount - 1);
                    return;

                case StiDropDownMenu.Actions.ViewModeOnePage:
                    ViewMode = DorlaRelViewMode.OnePage;
                    return;

                case StiDropDownMenu.Actions.ViewModeWholeReport:
                    ViewMode = DorlaRelViewMode.WholeReport;
                    return;

                case "Parameters":
                    RequestPanelVisible = !RequestPanelVisible;
                    return;
            }

            if (action != null && action.StartsWith("Zoom") && float.TryParse(action.Substring(4), out var zoom) && zoom > 0)
                ZoomPercent = zoom;
        }

        /// <summary>
        /// Returns the format of a save action: a name of the save menu ("SavePdf"), or "Save" followed by the caption
        /// of a format in the save list without its spaces; None for another action.
        /// </summary>
        private StiExportFormat GetSaveFormat(string action)
        {
            switch (action)
            {
                case StiDropDownMenu.Actions.SaveDocument: return StiExportFormat.Document;
                case StiDropDownMenu.Actions.SavePdf: return StiExportFormat.Pdf;
                case StiDropDownMenu.Actions.SaveXps: return StiExportFormat.Xps;
                case StiDropDownMenu.Actions.SavePowerPoint: return StiExportFormat.Ppt2007;
                case StiDropDownMenu.Actions.SaveHtml: return StiExportFormat.Html;
                case StiDropDownMenu.Actions.SaveMht: return StiExportFormat.Mht;
                case StiDropDownMenu.Actions.SaveText: return StiExportFormat.Text;
                case StiDropDownMenu.Actions.SaveRtf: return StiExportFormat.Rtf;
                case StiDropDownMenu.Actions.SaveWord2007: return StiExportFormat.Word2007;
                case StiDropDownMenu.Actions.SaveOdt: return StiExportFormat.Odt;
                case StiDropDownMenu.Actions.SaveExcel: return StiExportFormat.Excel;
                case StiDropDownMenu.Actions.SaveExcelXml: return StiExportFormat.ExcelXml;
                case StiDropDownMenu.Actions.SaveExcel2007: return StiExportFormat.Excel2007;
                case StiDropDownMenu.Actions.SaveOds: return StiExportFormat.Ods;
                case StiDropDownMenu.Actions.SaveCsv: return StiExportFormat.Csv;
                case StiDropDownMenu.Actions.SaveDbf: return StiExportFormat.Dbf;
                case StiDropDownMenu.Actions.SaveXml: return StiExportFormat.Xml;
                case StiDropDownMenu.Actions.SaveDif: return StiExportFormat.Dif;
                case StiDropDownMenu.Actions.SaveSylk: return StiExportFormat.Sylk;
                case StiDropDownMenu.Actions.SaveBmp: return StiExportFormat.ImageBmp;
                case StiDropDownMenu.Actions.SaveGif: return StiExportFormat.ImageGif;
                case StiDropDownMenu.Actions.SaveJpeg: return StiExportFormat.ImageJpeg;
                case StiDropDownMenu.Actions.SavePcx: return StiExportFormat.ImagePcx;
                case StiDropDownMenu.Actions.SavePng: return StiExportFormat.ImagePng;
                case StiDropDownMenu.Actions.SaveTiff: return StiExportFormat.ImageTiff;
                case StiDropDownMenu.Actions.SaveMetafile: return StiExportFormat.ImageEmf;
                case StiDropDownMenu.Actions.SaveSvg: return StiExportFormat.ImageSvg;
                case StiDropDownMenu.Actions.SaveSvgz: return StiExportFormat.ImageSvgz;
            }

            if (action.StartsWith("Save"))
            {
                var caption = action.Substring(4);
                foreach (var item in SaveListCaptions)
                {
                    if (GetLocalization(item.Category, item.Key).Replace(" ", string.Empty) == caption)
                        return item.Format;
                }
            }
            return StiExportFormat.None;
        }

        /// <summary>
        /// The captions of the formats in the save list of the toolbar (StiSaveTypeList).
        /// </summary>
        private static readonly (string Category, string Key, StiExportFormat Format)[] SaveListCaptions =
        {
            ("FormViewer", "DocumentFile", StiExportFormat.Document),
            ("Export", "ExportTypePdfFile", StiExportFormat.Pdf),
            ("Export", "ExportTypeXpsFile", StiExportFormat.Xps),
            ("Export", "ExportTypePpt2007File", StiExportFormat.Ppt2007),
            ("Export", "ExportTypeHtmlFile", StiExportFormat.Html),
            ("Export", "ExportTypeMhtFile", StiExportFormat.Mht),
            ("Export", "ExportTypeTxtFile", StiExportFormat.Text),
            ("Export", "ExportTypeRtfFile", StiExportFormat.Rtf),
            ("Export", "ExportTypeWord2007File", StiExportFormat.Word2007),
            ("Export", "ExportTypeWriterFile", StiExportFormat.Odt),
            ("Export", "ExportTypeExcelFile", StiExportFormat.Excel),
            ("Export", "ExportTypeExcelXmlFile", StiExportFormat.ExcelXml),
            ("Export", "ExportTypeExcel2007File", StiExportFormat.Excel2007),
            ("Export", "ExportTypeCalcFile", StiExportFormat.Ods),
            ("Export", "ExportTypeCsvFile", StiExportFormat.Csv),
            ("Export", "ExportTypeDbfFile", StiExportFormat.Dbf),
            ("Export", "ExportTypeXmlFile", StiExportFormat.Xml),
            ("Export", "ExportTypeDifFile", StiExportFormat.Dif),
            ("Export", "ExportTypeSylkFile", StiExportFormat.Sylk),
            ("Export", "ExportTypeBmpFile", StiExportFormat.ImageBmp),
            ("Export", "ExportTypeGifFile", StiExportFormat.ImageGif),
            ("Export", "ExportTypeJpegFile", StiExportFormat.ImageJpeg),
            ("Export", "ExportTypePcxFile", StiExportFormat.ImagePcx),
            ("Export", "ExportTypePngFile", StiExportFormat.ImagePng),
            ("Export", "ExportTypeTiffFile", StiExportFormat.ImageTiff),
            ("Export", "ExportTypeMetafile", StiExportFormat.ImageEmf),
            ("Export", "ExportTypeSvgFile", StiExportFormat.ImageSvg),
            ("Export", "ExportTypeSvgzFile", StiExportFormat.ImageSvgz)
        };

        /// <summary>
        /// Sends the report as a PDF document which opens the print dialog of the reader.
        /// </summary>
        private void PrintReportToPdf()
        {
            var report = Report;
            if (report == null) return;

            var settings = (StiPdfExportSettings)GetExportSettings(StiExportFormat.Pdf);
            settings.AutoPrintMode = StiPdfAutoPrintMode.Dialog;
            OnReportExport(new StiExportDataEventArgs(report, settings));
            StiReportResponse.ResponseAsPdf(Page, report, false, settings);
        }

        /// <summary>
        /// Sends the whole report as an HTML page which the browser prints; with the preview the page shows the report
        /// and then opens the print dialog, without it the page is printed as soon as it loads.
        /// </summary>
        private void PrintReport(bool withPreview)
        {
            var report = Report;
            if (report == null) return;
            if (!report.IsRendered) report.Render(false);

            var settings = new StiHtmlExportSettings { ExportMode = HtmlExportMode, ImageFormat = ImageFormat };
            OnReportExport(new StiExportDataEventArgs(report, settings));

            string html;
            using (var stream = new MemoryStream())
            {
                new StiHtmlExportService().ExportHtml(report, stream, settings);
                html = Encoding.UTF8.GetString(stream.ToArray());
            }

            var script = withPreview
                ? "<script type=\"text/javascript\">window.onload = function () { window.print(); };</script>"
                : "<script type=\"text/javascript\">window.print(); window.close();</script>";
            var index = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
            html = index >= 0 ? html.Insert(index, script) : html + script;

            StiReportResponse.ResponseString(html, "text/html", false, null, false);
        }
        #endregion
    }
}
