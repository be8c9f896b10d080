/*
 * Narrows a component list to the kinds that fit the page being designed: dashboards keep
 * IStiElement components, forms keep IStiReportControl, screens keep IStiElementUI, and ordinary
 * report pages keep the rest.
 */
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dialogs;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Design
{
    internal class StiComponentsByPageTypeFiltrator
    {
        internal static List<StiComponent> Filter(StiPage currentPage, List<StiComponent> components)
        {
            if (currentPage.IsDashboard)
            {
                return components.Where(c => c is IStiElement).ToList();
            }
            else if (currentPage.IsForm)
            {
                return components.Where(c => c is IStiReportControl).ToList();
            }
            else if (currentPage.IsScreen)
            {
                return components.Where(c => c is IStiElementUI).ToList();
            }
            else
            {
                // A component that is both an element and a report control is dropped here, even
                // if it also implements IStiElementUI.
                return components.Where(c => (c is not IStiElement) && (c is not IStiReportControl)).ToList();
            }
        }
    }
}
