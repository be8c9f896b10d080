/*
 * Narrows a component list to what fits the current page: dashboard elements, form controls,
 * screen UI elements, or, on other pages, anything that is neither a dashboard element nor a form
 * control. The checks run in that order, so the first matching page flag wins. Each call returns a
 * new list.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dialogs;

namespace ObtaFen
{
    internal static class StiComponentsByPageTypeFiltrator
    {
        internal static List<StiComponent> Filter(StiPage currentPage, List<StiComponent> components)
        {
            if (currentPage.IsDashboard) return components.Where(c => c is IStiElement).ToList();
            if (currentPage.IsForm) return components.Where(c => c is IStiReportControl).ToList();
            if (currentPage.IsScreen) return components.Where(c => c is IStiElementUI).ToList();

            return components
                .Where(c => !(c is IStiElement) && !(c is IStiReportControl))
                .ToList();
        }
    }
}
