using System;
using System.Collections;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The report work of the web components' requests: compiling a template before its render, the sorting and the
    /// drill-down that the viewer asks for.
    /// </summary>
    public class StiReportHelper
    {
        /// <summary>
        /// Compiles a template whose calculation mode is compilation, once; a compiled report renders through its
        /// compiled copy, and its compiler errors stand in CompilerResults.
        /// </summary>
        public static StiReport GetCompiledReport(StiReport report)
        {
            if (report.CalculationMode == StiCalculationMode.Compilation && report.NeedsCompiling && !report.IsCompiled)
                report.Compile();

            return report;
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
