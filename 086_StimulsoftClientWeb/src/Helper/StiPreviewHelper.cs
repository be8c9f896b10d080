/*
 * Builds preview text for stored report data and reads values out of JSON-like command strings.
 * GetSnapshotPreview returns image bytes as a base64 data URI. Otherwise it loads a page from
 * thumbnail data into a fresh rendered report. GetTemplatePreview loads a whole report and moves
 * its first page into the rendered pages. Both then go through RenderReportPage, which exports
 * page 0 as SVG and returns it as a string. ExtractValue and ExtractResource find values by plain
 * text search rather than a JSON parser.
 */
using System;
using System.IO;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Server.Objects;
using StiImageHelper = Stimulsoft.Report.Helpers.StiImageHelper;

namespace Stimulsoft.Client.Web.Helper
{
    public class StiPreviewHelper
    {
        public static string GetSnapshotPreview(byte[] reportResult)
        {
            if (StiImageHelper.IsImage(reportResult))
                return ImageToBase64(reportResult);

            var page = Load(reportResult);
            var snapshotReport = new StiReport
            {
                ReportUnit = StiReportUnitType.HundredthsOfInch,
                IsRendered = true,
                Info =
                {
                    ForceDesigningMode = false,
                    ShowGrid = false,
                    MarkersStyle = StiMarkersStyle.None,
                    DrawEventMarkers = false,
                    FillComponent = false
                }
            };
            // When the data is missing or empty, Load returns null and a blank page takes its
            // place, so an empty preview is still rendered.
            if (page == null)
            {
                page = new StiPage(snapshotReport);
            }
            else
            {
                page.Report = snapshotReport;
            }
            // The finally block pairs Remove with the Add below, so the page is removed again even
            // when rendering throws.
            try
            {
                StiDbsThumbnaiModelHelper.Add(page);
                // Dashboards stay in Pages because RenderReportPage chooses its exporter from
                // Pages[0].IsDashboard. Other pages go into RenderedPages, and
                // MoveComponentsToPage is called on them.
                if (page.IsDashboard)
                {
                    snapshotReport.Pages.Clear();
                    snapshotReport.Pages.Add(page);
                }
                else
                {
                    snapshotReport.RenderedPages.Clear();
                    snapshotReport.RenderedPages.Add(page);
                    snapshotReport.RenderedPages[0].MoveComponentsToPage();
                }
                foreach (StiComponent component in page.Components)
                {
                    if (component.Page == null)
                    {
                        component.Page = page;
                    }
                }
                return RenderReportPage(snapshotReport, 0, 1);
            }
            finally
            {
                StiDbsThumbnaiModelHelper.Remove(page);
            }
        }

        public static string GetTemplatePreview(byte[] reportResult)
        {
            var reportSnapshot = new StiReport
            {
                IsRendered = true,
                Info =
                {
                    ForceDesigningMode = false,
                    ShowGrid = false,
                    MarkersStyle = StiMarkersStyle.None,
                    DrawEventMarkers = false,
                    FillComponent = false
                }
            };
            reportSnapshot.Load(reportResult);
            // The first design page becomes the rendered page, and Pages is replaced with one
            // blank page. The IsDashboard check in RenderReportPage then looks at that new page
            // instead of the loaded one. A report with no pages fails at Pages[0].
            reportSnapshot.RenderedPages.Add(reportSnapshot.Pages[0]);
            reportSnapshot.Pages.Clear();
            reportSnapshot.Pages.Add(new StiPage(reportSnapshot));
            reportSnapshot.RenderedPages[0].MoveComponentsToPage();

            return RenderReportPage(reportSnapshot, 0, 1);
        }

        public static StiPage Load(byte[] datas)
        {
            if (datas == null || datas.Length == 0)
            {
                return null;
            }
            var thumbnail = new StiReportThumbnail(datas, false);
            return thumbnail.GetPage();
        }

        public static void Load(StiSerializing sr, StiPage page, byte[] datas)
        {
            // If unpacking gives null or empty data, the page is left unchanged.
            datas = CydeRoer.Unpack(datas);
            if (datas == null || datas.Length == 0)
                return;

            using (var ms = new MemoryStream(datas))
            {
                StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.IgnoreSerializableForContainer = true;
                sr.Deserialize(page, ms, "StiCache");
                ms.Flush();
                ms.Close();
            }
        }

        /// <summary>
        /// Finds the first occurrence of the key followed by a colon, exactly one space and an
        /// opening quote, and returns the text up to the next quote. For example, {"itemKey": "a1"}
        /// with param itemKey gives a1, while {"itemKey":"a1"} without the space gives null.
        /// </summary>
        public static string ExtractValue(string command, string param)
        {
            var t = string.Format("\"{0}\": \"", param);
            if (command.Contains(t))
            {
                var start = command.IndexOf(t) + t.Length;
                return command.Substring(start, command.IndexOf("\"", start) - start);
            }
            return null;
        }

        public static byte[] ExtractResource(string resultStr, string name)
        {
            // The success flag must appear with exactly this spacing. Otherwise, or when the value
            // is blank, null is returned. A value that is not valid Base64 makes FromBase64String
            // throw.
            if (resultStr.Contains("\"ResultSuccess\": true"))
            {
                var result = ExtractValue(resultStr, name);
                if (String.IsNullOrWhiteSpace(result))
                    return null;

                var resultBytes = Convert.FromBase64String(result);
                return resultBytes;
            }
            return null;
        }

        private static string RenderReportPage(StiReport report, int pageIndex, double zoom)
        {
            var imageExportSettings = new StiImageExportSettings
            {
                PageRange = new StiPagesRange(pageIndex),
                ImageType = StiImageType.Svg
            };
            // Both branches export the page at pageIndex as SVG into memory, decode it as UTF-8
            // and drop the first character of the decoded text. Only the exporter differs.
            if (report.Pages[0].IsDashboard)
            {
                var ms = new MemoryStream();
                report.ExportDocument(StiExportFormat.DashboardSvg, ms, imageExportSettings);
                string result2 = Encoding.UTF8.GetString(ms.ToArray()).Substring(1);
                ms.Close();
                return result2;
            }
            else
            {
                var exportService = new StiImageExportService();

                var ms = new MemoryStream();
                exportService.ExportImage(report, ms, imageExportSettings);
                var result = Encoding.UTF8.GetString(ms.ToArray()).Substring(1);
                ms.Close();
                return result;
            }

        }

        private static string ImageToBase64(byte[] image)
        {
            // PNG is the default type when none of the checks below matches, and the first
            // matching check wins.
            var contentType = "data:image/png;base64,";
            if (StiImageHelper.IsMetafile(image))  contentType = "data:image/x-wmf;base64,";
            else if (StiImageHelper.IsBmp(image))  contentType = "data:image/bmp;base64,";
            else if (StiImageHelper.IsJpeg(image)) contentType = "data:image/jpeg;base64,";
            else if (StiImageHelper.IsGif(image))  contentType = "data:image/gif;base64,";
            else if (StiSvgHelper.IsSvg(image))    contentType = "data:image/svg+xml;base64,";

            return contentType + Convert.ToBase64String(image);
        }

    }
}
