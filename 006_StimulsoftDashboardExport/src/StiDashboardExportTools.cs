using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Export.Tools;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Dashboard.Export
{
    /// <summary>
    /// Exports a dashboard, or one of its elements, to a file or stream: the elements are turned into
    /// report components by their export tools (StiExportTool.GetTool, named by the StiExportTool
    /// attribute of each element), on a page of a new report of the dashboard's size, which the
    /// engine's export of the settings' format then writes (PDF, image, Excel, data, HTML, document).
    /// An element whose type names no export tool is exported as the picture its painter draws.
    /// </summary>
    public static class StiDashboardExportTools
    {
        #region Methods
        /// <summary>
        /// Exports to the file; returns whether the file was written. With throwErrors the exception of
        /// a failed export reaches the caller, else it gives false.
        /// </summary>
        public static bool ExportToFile(IStiElement element, string fileName, IStiDashboardExportSettings settings, bool throwErrors)
        {
            try
            {
                using (var stream = File.Create(fileName))
                    ExportToStream(element, stream, settings);

                return true;
            }
            catch (Exception) when (!throwErrors)
            {
                return false;
            }
        }

        public static void ExportToStream(IStiElement element, Stream stream, IStiDashboardExportSettings settings)
        {
            var dashboardSettings = settings as StiDashboardExportSettings ?? new StiPdfDashboardExportSettings();
            var report = ExportToReport(element, dashboardSettings);

            switch (dashboardSettings)
            {
                case StiImageDashboardExportSettings imageSettings:
                    report.ExportDocument(StiExportFormat.ImagePng, stream, new StiPngExportSettings
                    {
                        ImageZoom = imageSettings.Scale / 100d
                    });
                    break;

                default:
                    report.ExportDocument(dashboardSettings.GetExportFormat(), stream, null);
                    break;
            }
        }

        /// <summary>
        /// The rendered report that shows the dashboard (or the one element) on its page and the pages its tools add.
        /// </summary>
        public static StiReport ExportToReport(IStiElement element, StiDashboardExportSettings settings)
        {
            // The report is in the dashboard's unit (hundredths of an inch), in which its size and its elements' places are.
            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };

            // The tools write into the rendered pages (a tool whose content runs over the page adds the pages that follow).
            var page = new StiPage(report);
            page.Margins = new StiMargins(0, 0, 0, 0);
            report.RenderedPages.Add(page);

            var component = (StiComponent)element;
            var isDashboard = element is IStiDashboard;
            var pageWidth = isDashboard ? ((StiPage)component).Width : component.Width;
            var pageHeight = isDashboard ? ((StiPage)component).Height : component.Height;
            page.PageWidth = pageWidth;
            page.PageHeight = pageHeight;

            settings.ViewportWidth = pageWidth;
            settings.ViewportHeight = pageHeight;

            // A PDF scaled to its paper: the page takes the paper of the settings (the orientation turns it), and the
            // elements are scaled by the smaller ratio of the page to the dashboard (or the element) to fit on it.
            var pdfSettings = settings as StiPdfDashboardExportSettings;
            var paperSizes = pdfSettings?.ScaleMode == StiDashboardScaleMode.PaperSize ? StiOptions.Print.CustomPaperSizes ?? new PrinterSettings().PaperSizes : null;
            var paper = paperSizes?.Cast<PaperSize>().FirstOrDefault(p => p.Kind == pdfSettings.PaperSize);
            if (paper != null)
            {
                page.PageWidth = paper.Width;
                page.PageHeight = paper.Height;
                page.Orientation = pdfSettings.Orientation;
            }

            var panel = new StiPanel(new RectangleD(0, 0, page.PageWidth, page.PageHeight))
            {
                Name = "Dashboard",
                Page = page
            };
            page.Components.Add(panel);
            var scale = StiExportTool.GetScaleFactor(panel, settings);

            if (isDashboard)
            {
                var elements = ((StiPage)component).Components.Cast<StiComponent>()
                    .OfType<IStiElement>()
                    .Where(e => ((StiComponent)e).IsEnabled);

                foreach (var child in elements)
                    RenderElement(child, panel, ((StiComponent)child).ClientRectangle.Multiply(scale), settings);
            }
            else
            {
                RenderElement(element, panel, new RectangleD(0, 0, pageWidth * scale, pageHeight * scale), settings);
            }

            report.IsRendered = true;
            return report;
        }

        private static void RenderElement(IStiElement element, StiPanel panel, RectangleD rect, StiDashboardExportSettings settings)
        {
            (StiExportTool.GetTool(element.GetType()) ?? new StiElementExportTool()).Render(element, panel, rect, settings);
        }
        #endregion
    }
}
