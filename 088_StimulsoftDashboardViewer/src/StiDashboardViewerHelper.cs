/*
 * Static helpers that locate the dashboard viewer above a control, flatten control trees and query
 * dashboard elements. Element queries start from GetElementList, which returns the dashboard's
 * elements with disabled ones dropped unless requested, then filter them by interface or map them
 * to controls through the viewer's ElementToControl. Control queries walk the viewer's elements
 * panel depth-first, each control before its children. Filter elements are sorted by depth in
 * their parent-key chain, so a filter is listed after the filters it hangs from.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Viewer
{
    internal static class StiDashboardViewerHelper
    {
        /// <summary>
        /// Climbs Parent links starting from the control itself and stops at the first Form, so the
        /// search stays inside one window; null when no viewer is found.
        /// </summary>
        internal static StiDashboardViewerControl FindViewer(Control control)
        {
            while (control != null)
            {
                if (control is StiDashboardViewerControl) return control as StiDashboardViewerControl;
                control = control.Parent;
                if (control is Form) break;
            }

            return null;
        }

        internal static Control.ControlCollection GetViewerControls(StiDashboardViewerControl viewer)
        {
            return viewer?.GetElementsPanel().Controls;
        }

        /// <summary>
        /// Pre-order walk: a panel P holding A, which holds B, gives [P, A, B]. A null collection
        /// gives an empty list.
        /// </summary>
        public static List<Control> GetAllControls(Control.ControlCollection controls)
        {
            var allControls = new List<Control>();
            if (controls == null) return allControls;

            foreach (Control control in controls)
            {
                allControls.Add(control);
                allControls.AddRange(GetAllControls(control.Controls));
            }

            return allControls;
        }

        public static StiDashboardViewerControl CreateViewerControl(StiReport report, int startPage = -1)
        {
            return new StiDashboardViewerControl(report, startPage);
        }

        public static List<StiDashboard> GetDashboardList(StiReport report)
        {
            // Null report gives null rather than an empty list; disabled dashboard pages are
            // skipped.
            return report?.Pages.OfType<StiDashboard>().Where(d => d.IsEnabled).ToList();
        }

        public static List<IStiRefreshControl> GetRefreshControlList(StiDashboardViewerControl viewer, IStiElement filterByElement = null)
        {
            // Enabled elements, optionally narrowed to one element by reference, are mapped to
            // their controls, and only controls implementing IStiRefreshControl are kept.
            return GetElementList(viewer.Dashboard)
                .Where(e => filterByElement == null || e == filterByElement)
                .Select(c => viewer.ElementToControl[c])
                .Where(c => c is IStiRefreshControl)
                .Cast<IStiRefreshControl>()
                .ToList();
        }

        /// <summary>
        /// Sets AllowRefreshControl on every enabled element implementing IStiRefreshViewerElement;
        /// disabled elements are left unchanged. A null viewer is ignored.
        /// </summary>
        internal static void EnableRefreshViewerProcessing(StiDashboardViewerControl viewer)
        {
            if (viewer == null) return;

            GetElementList(viewer.Dashboard)
                .Where(e => e is IStiRefreshViewerElement)
                .Cast<IStiRefreshViewerElement>()
                .ToList()
                .ForEach(c => c.AllowRefreshControl = true);
        }

        /// <summary>
        /// Mirror of the enable method, clearing the same flag on the same elements.
        /// </summary>
        internal static void DisableRefreshViewerProcessing(StiDashboardViewerControl viewer)
        {
            if (viewer == null) return;

            GetElementList(viewer.Dashboard)
                .Where(e => e is IStiRefreshViewerElement)
                .Cast<IStiRefreshViewerElement>()
                .ToList()
                .ForEach(c => c.AllowRefreshControl = false);
        }

        public static List<IStiElement> GetElementList(StiDashboard dashboard, bool includesDisabled = false)
        {
            // GetElements(true) is used in both branches; the flag only decides whether disabled
            // elements are filtered out.
            if (includesDisabled) return dashboard.GetElements(true);

            return dashboard.GetElements(true).Where(c => c.IsEnabled).ToList();
        }

        public static List<IStiFilterElement> GetFilterElementList(StiDashboard dashboard)
        {
            var filterElements = GetElementList(dashboard).Where(e => e is IStiFilterElement).Cast<IStiFilterElement>().ToList();

            // OrderBy is stable, so filters at the same level keep their dashboard order.
            return filterElements.OrderBy(f => GetLevel(f, filterElements)).ToList();
        }

        public static List<StiHolderElementControl> GetHolderControlList(IStiDashboardViewer viewer)
        {
            // Keeps only holder controls whose element lies on the viewer's current dashboard.
            return GetControlList(viewer)
                .Where(c => c is StiHolderElementControl)
                .Cast<StiHolderElementControl>()
                .Where(c => c.Element.Page == viewer.Dashboard)
                .ToList();
        }

        public static List<StiElementControl> GetElementControlList(IStiDashboardViewer viewer)
        {
            // Unwraps each holder to its child and keeps those that are element controls.
            return GetHolderControlList(viewer)
                .Select(c => c.Child)
                .Where(c => c is StiElementControl)
                .Cast<StiElementControl>()
                .ToList();
        }

        public static List<IStiSeriesControl> GetSeriesControlList(IStiDashboardViewer viewer)
        {
            return GetControlList(viewer)
                .Where(c => c is IStiSeriesControl)
                .Cast<IStiSeriesControl>()
                .ToList();
        }

        public static List<Control> GetControlList(IStiDashboardViewer viewer)
        {
            return GetControlList(viewer.GetElementsPanel().Controls);
        }

        /// <summary>
        /// Same pre-order walk as GetAllControls over any enumerable; each item is cast to Control
        /// by the foreach.
        /// </summary>
        public static List<Control> GetControlList(IEnumerable controls)
        {
            var allControls = new List<Control>();

            foreach (Control control in controls)
            {
                allControls.Add(control);
                allControls.AddRange(GetControlList(control.Controls));
            }

            return allControls;
        }

        public static Control GetControlByElement(StiDashboardViewerControl viewer, IStiElement element)
        {
            // Searches disabled elements too and matches by reference; returns null when the
            // element is not on the current dashboard or its mapped value is not a Control.
            return GetElementList(viewer.Dashboard, true)
                .Where(c => c == element)
                .Select(c => viewer.ElementToControl[c])
                .FirstOrDefault() as Control;
        }

        private static int GetLevel(IStiFilterElement element, List<IStiFilterElement> elements)
        {
            // Cross-linked filters are level 0 whatever their parent key.
            if (StiCrossLinkedFilterHelper.IsCrossLinkedFilter(element)) return 0;

            var level = 0;

            while (true)
            {
                if (string.IsNullOrWhiteSpace(element.GetParentKey())) return level;

                // Climbs by matching the parent key to another filter's key. With A unparented, B
                // under A and C under B, C gets 2, B 1, A 0; if C's parent key names no filter in
                // the list, the climb stops and C gets 0.
                element = elements.FirstOrDefault(e => e.GetKey() == element.GetParentKey());
                if (element == null) break;

                level++;
            }

            return level;
        }
    }

    /// <summary>
    /// Process-wide setting with no default assigned.
    /// </summary>
    public static class StiDashboardViewerOptions
    {
        public static string DefaultExportPath
        {
            get; set;
        }
    }
}
