using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The report work of the web components' requests: compiling a template before its render, the sorting and the
    /// drill-down that the viewer asks for.
    /// </summary>
    public class StiReportHelper
    {
        /// <summary>
        /// Returns the compiled report of a template whose calculation mode is compilation (compiled once, here if
        /// not yet); a report that is an instance of its own compiled class, or whose compiling failed (the errors
        /// stand in its CompilerResults), is returned as it is.
        /// </summary>
        public static StiReport GetCompiledReport(StiReport report)
        {
            if (report.GetType() == typeof(StiReport) && report.CalculationMode == StiCalculationMode.Compilation &&
                report.NeedsCompiling && !report.IsCompiled && report.CompilerResults == null)
                report.Compile();

            return report.CompiledReport ?? report;
        }

        /// <summary>
        /// The color as the HTML color of the client ("#rrggbb", or "rgba(r,g,b,a)" when it is not opaque).
        /// </summary>
        public static string GetHtmlColor(Color color)
        {
            if (color.A == 255) return ColorTranslator.ToHtml(Color.FromArgb(color.R, color.G, color.B));

            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.###})", color.R, color.G, color.B, color.A / 255d);
        }

        /// <summary>
        /// Sets the variables of the report whose names the query string of the request holds to its values.
        /// </summary>
        public static void ApplyQueryParameters(StiRequestParams requestParams, StiReport report)
        {
            if (report == null || requestParams.HttpContext == null) return;

            var values = new Hashtable();
            var query = requestParams.HttpContext.Request.QueryString;
            foreach (string key in query.Keys)
            {
                if (key != null && report.Dictionary.Variables[key] != null) values[key] = query[key];
            }

            StiVariablesHelper.ApplyReportParameters(report, values);
        }

        /// <summary>
        /// The viewer's data of the report (JSON): the rendered pages as HTML (the engine's HTML export at the zoom of
        /// the viewer; the page that the viewer asks for, or all pages), their count and the name of the report.
        /// A template is compiled and rendered first; compiler errors are answered as an error.
        /// </summary>
        public static DorlaRelActionResult ViewerResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null) return DorlaRelActionResult.EmptyReportResult();

            if (!report.IsDocument && !report.IsRendered)
            {
                var compiledReport = GetCompiledReport(report);
                if (compiledReport.CompilerResults != null && compiledReport.CompilerResults.Errors.HasErrors)
                    return DorlaRelActionResult.ErrorResult(requestParams, compiledReport.CompilerResults.Errors[0].ErrorText);

                // The template renders through its compiled report and keeps the rendered pages (as cached).
                report.Render(false);
            }

            var pagesCount = report.RenderedPages.Count;
            var pageNumber = Math.Min(requestParams.Viewer.PageNumber, pagesCount - 1);
            var zoom = requestParams.Viewer.Zoom > 0 ? requestParams.Viewer.Zoom : 100;

            var pages = new ArrayList();
            if (pagesCount > 0)
            {
                var settings = new StiHtmlExportSettings
                {
                    Zoom = zoom / 100d,
                    PageRange = pageNumber < 0 ? new StiPagesRange() : new StiPagesRange(pageNumber)
                };

                using (var stream = new MemoryStream())
                {
                    new StiHtmlExportService { RenderAsDocument = false }.ExportHtml(report, stream, settings);
                    pages.Add(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));
                }
            }

            var data = new Hashtable();
            data["pagesArray"] = pages;
            data["pagesCount"] = pagesCount;
            data["pageNumber"] = pageNumber;
            data["zoom"] = zoom;
            data["reportFileName"] = GetReportFileName(report);

            return new DorlaRelActionResult(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)), "application/json");
        }

        /// <summary>
        /// Answers an interaction of the viewer: the values of the parameters and the sorting are applied to the
        /// cached template, which is rendered again and cached; the drill-down steps open their reports from it.
        /// A rendered document takes no interaction. The answer is the viewer's data of the report shown.
        /// </summary>
        public static DorlaRelActionResult InteractionResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null) return DorlaRelActionResult.EmptyReportResult();

            try
            {
                if (!report.IsDocument)
                {
                    report = GetCompiledReport(report);

                    if (requestParams.Interaction.Variables != null)
                    {
                        StiVariablesHelper.ApplyReportParameters(report, requestParams.Interaction.Variables);
                        report.IsRendered = false;
                    }

                    ApplySorting(report, requestParams.Interaction.Sorting);

                    if (!report.IsRendered)
                    {
                        report.Render(false);
                        requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
                    }

                    var reportDrillDown = report;
                    foreach (Hashtable step in requestParams.Interaction.DrillDown)
                    {
                        reportDrillDown = ApplyDrillDown(report, reportDrillDown, step);
                    }

                    report = reportDrillDown;
                }

                return ViewerResult(requestParams, report);
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.ErrorResult(requestParams, DorlaRelActionResult.GetErrorMessageText(e));
            }
        }

        /// <summary>
        /// Opens the report file that the viewer sends (the request's data; a rendered document .mdc or .mdz by the
        /// extension of its "fileName", else a template), caches it and answers with its viewer's data.
        /// </summary>
        public static DorlaRelActionResult OpenReportResult(StiRequestParams requestParams)
        {
            if (requestParams.Data == null) return DorlaRelActionResult.EmptyReportResult();

            var report = new StiReport();
            try
            {
                var extension = Path.GetExtension(requestParams.GetString("fileName") ?? string.Empty).ToLowerInvariant();
                switch (extension)
                {
                    case ".mdc": report.LoadDocument(requestParams.Data); break;
                    case ".mdz": report.LoadPackedDocument(requestParams.Data); break;
                    case ".mrz": report.LoadPackedReport(requestParams.Data); break;
                    default: report.Load(requestParams.Data); break;
                }
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.ErrorResult(requestParams, DorlaRelActionResult.GetErrorMessageText(e));
            }

            requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
            return ViewerResult(requestParams, report);
        }

        /// <summary>
        /// The resource of the report's dictionary that the request names ("resourceName"), as a file of its type.
        /// </summary>
        public static DorlaRelActionResult ReportResourceResult(StiRequestParams requestParams, StiReport report)
        {
            var name = requestParams.GetString("resourceName") ?? requestParams.Resource;
            if (report == null || string.IsNullOrEmpty(name)) return DorlaRelActionResult.EmptyReportResult();

            foreach (StiResource resource in report.Dictionary.Resources)
            {
                if (resource.Name == name && resource.Content != null)
                    return new DorlaRelActionResult(resource.Content, "application/octet-stream", resource.Name, true);
            }

            return DorlaRelActionResult.EmptyReportResult();
        }

        internal static string GetReportFileName(StiReport report)
        {
            var name = !string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportAlias : report.ReportName;
            return string.IsNullOrWhiteSpace(name) ? "Report" : name;
        }

        /// <summary>
        /// Sets the sort of the data band that the sorting names ("dataBand") to the columns that it sends ("sort",
        /// the sort entries joined by ";", as GetInteractions of StiReportHelperFx writes them) and marks the report
        /// to be rendered again.
        /// </summary>
        public static void ApplySorting(StiReport report, Hashtable sorting)
        {
            if (sorting == null) return;

            var dataBand = report.GetComponentByName(sorting["dataBand"] as string) as StiDataBand;
            if (dataBand == null) return;

            var sort = sorting["sort"] as string;
            dataBand.Sort = string.IsNullOrEmpty(sort) ? new string[0] : sort.Split(';');
            report.IsRendered = false;
        }

        /// <summary>
        /// Applies one drill-down step: the component of the rendered report that the step names ("pageIndex" and
        /// "componentIndex" of the rendered pages, as GetInteractions writes them) opens its drill-down page (the
        /// template with that page alone) or its drill-down report file, which gets the component's drill-down
        /// parameters and is rendered. Returns the rendered report before the step if the component has no drill-down.
        /// </summary>
        public static StiReport ApplyDrillDown(StiReport report, StiReport reportDrillDown, Hashtable drillDownParameters)
        {
            var pageIndex = Convert.ToInt32(drillDownParameters["pageIndex"]);
            var componentIndex = Convert.ToInt32(drillDownParameters["componentIndex"]);
            if (pageIndex < 0 || pageIndex >= reportDrillDown.RenderedPages.Count) return reportDrillDown;

            var page = reportDrillDown.RenderedPages[pageIndex];
            var components = page.GetComponents();
            if (componentIndex < 0 || componentIndex >= components.Count) return reportDrillDown;

            var comp = components[componentIndex];
            var interaction = comp.Interaction;
            if (interaction == null || !interaction.DrillDownEnabled) return reportDrillDown;

            StiReport newReport = null;
            if (!string.IsNullOrEmpty(interaction.DrillDownReport))
            {
                newReport = new StiReport();
                newReport.Load(interaction.DrillDownReport);
            }
            else
            {
                var drillDownPage = GetDrillDownPage(report, interaction);
                if (drillDownPage == null) return reportDrillDown;

                newReport = report.Clone() as StiReport;
                foreach (StiPage newPage in newReport.Pages)
                {
                    newPage.Enabled = newPage.Name == drillDownPage.Name;
                }
            }

            if (comp.DrillDownParameters != null)
            {
                foreach (var parameter in comp.DrillDownParameters)
                {
                    newReport[parameter.Key] = parameter.Value;
                }
            }

            newReport = GetCompiledReport(newReport);
            newReport.Render(false);
            return newReport;
        }

        /// <summary>
        /// The page of the template that the interaction of a rendered component opens (by its guid).
        /// </summary>
        private static StiPage GetDrillDownPage(StiReport report, StiInteraction interaction)
        {
            var guid = interaction.DrillDownPageGuid ?? interaction.DrillDownPage?.Guid;
            foreach (StiPage page in report.Pages)
            {
                if (page.Guid == guid) return page;
            }

            return null;
        }
    }
}
