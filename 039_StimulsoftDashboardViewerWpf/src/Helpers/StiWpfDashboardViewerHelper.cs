/*
 * Queries a dashboard report and its WPF viewer for pages, elements and the controls built for
 * them. GetElementList is the base that the element queries filter; the control queries start from
 * the children of the viewer's elements panel. Element lookups are mapped to controls through the
 * viewer's ElementToControl table. Refresh processing is switched on or off by setting
 * AllowRefreshControl on every enabled element that supports it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Wpf;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Helpers {
    internal static class StiWpfDashboardViewerHelper {
        #region Methods

        /// <summary>
        /// A null viewer is ignored. Only enabled elements are changed, because GetElementList is
        /// called with includesDisabled false.
        /// </summary>
        internal static void EnableRefreshViewerProcessing(StiWpfDashboardViewerControl viewer) {
            if (viewer == null) return;
            
            GetElementList(viewer.Dashboard, false)
                .Where(e => e is IStiRefreshViewerElement)
                .Cast<IStiRefreshViewerElement>()
                .ToList()
                .ForEach(c => c.AllowRefreshControl = true);
        }

        /// <summary>
        /// Disabled elements are included here, so a disabled element still maps to its control.
        /// Returns null when the element is not on the dashboard or its control is not a Control.
        /// </summary>
        public static Control GetControlByElement(StiWpfDashboardViewerControl viewer, IStiElement element) {
            return GetElementList(viewer.Dashboard, true)
                .Where(c => c == element)
                .Select(c => viewer.ElementToControl[c])
                .FirstOrDefault() as Control;
        }

        /// <summary>
        /// With no filter, this returns the refresh-capable controls of all enabled elements. With
        /// a filter, it returns at most the control of that one element. Mapped controls that do
        /// not implement IStiRefreshControl are dropped.
        /// </summary>
        public static List<IStiRefreshControl> GetRefreshControlList(StiWpfDashboardViewerControl viewer, IStiElement filterByElement = null) {
            return GetElementList(viewer.Dashboard, false)
                .Where(e => filterByElement == null || e == filterByElement)
                .Select(c => viewer.ElementToControl[c])
                .Where(c => c is IStiRefreshControl)
                .Cast<IStiRefreshControl>()
                .ToList();
        }

        internal static void DisableRefreshViewerProcessing(StiWpfDashboardViewerControl viewer) {
            if (viewer == null) return;

            GetElementList(viewer.Dashboard, false)
                .Where(e => e is IStiRefreshViewerElement)
                .Cast<IStiRefreshViewerElement>()
                .ToList()
                .ForEach(c => c.AllowRefreshControl = false);
        }

        /// <summary>
        /// Returns null, not an empty list, for a null report. Disabled dashboard pages are left
        /// out.
        /// </summary>
        public static List<StiDashboard> GetDashboardList(StiReport report) {
            if (report == null) return null;

            return report.Pages
                .OfType<StiDashboard>()
                .Where(d => d.Enabled)
                .ToList();
        }

        /// <summary>
        /// With includesDisabled false, elements whose IsEnabled is false are removed from the list
        /// returned by GetElements.
        /// </summary>
        public static List<IStiElement> GetElementList(StiDashboard dashboard, bool includesDisabled = false) {
            if (includesDisabled)
                return dashboard.GetElements(true, null);

            return dashboard.GetElements(true, null)
                .Where(c => c.IsEnabled)
                .ToList();
        }

        /// <summary>
        /// Unwraps the Child of each holder control and keeps only the children that are element
        /// controls.
        /// </summary>
        public static List<StiWpfElementControl> GetElementControlList(IStiWpfDashboardViewer viewer) {
            return GetHolderControlList(viewer)
                .Select(c => c.Child)
                .Where(c => c is StiWpfElementControl)
                .Cast<StiWpfElementControl>()
                .ToList();
        }

        /// <summary>
        /// Orders filters so that parents come before their children. OrderBy is stable, so filters
        /// at the same level keep their dashboard order.
        /// </summary>
        public static List<IStiFilterElement> GetFilterElementList(StiDashboard dashboard) {
            var filterElements = GetElementList(dashboard, false)
                .Where(e => e is IStiFilterElement)
                .Cast<IStiFilterElement>()
                .ToList();

            return filterElements.OrderBy(f => GetLevel(f, filterElements)).ToList();
        }

        /// <summary>
        /// Counts how many parent links can be followed within the given list. For example, if A
        /// has no parent, B's parent is A and C's parent is B, the levels are A 0, B 1 and C 2.
        /// </summary>
        private static int GetLevel(IStiFilterElement element, List<IStiFilterElement> elements) {
            var level = 0;
            do {
                if (string.IsNullOrWhiteSpace(element.GetParentKey()))
                    return level;

                element = elements.FirstOrDefault(e => e.GetKey() == element.GetParentKey());
                // A parent key that matches no filter in the list ends the walk, and the level
                // counted so far is returned.
                if (element == null)
                    break;

                level++;
            } while (true);

            return level;
        }

        public static List<IStiWpfSeriesControl> GetSeriesControlList(IStiWpfDashboardViewer viewer) {
            return GetControlList(viewer)
                .Where(c => c is IStiWpfSeriesControl)
                .Cast<IStiWpfSeriesControl>()
                .ToList();
        }

        public static List<StiWpfHolderElementControl> GetHolderControlList(IStiWpfDashboardViewer viewer) {
            return GetControlList(viewer)
                .Where(c => c is StiWpfHolderElementControl)
                .Cast<StiWpfHolderElementControl>()
                .ToList();
        }

        public static List<FrameworkElement> GetControlList(IStiWpfDashboardViewer viewer) {
            return GetControlList(viewer.GetElementsPanel().Children);
        }

        /// <summary>
        /// Copies the panel children into a new list. Each child is cast to FrameworkElement.
        /// </summary>
        private static List<FrameworkElement> GetControlList(UIElementCollection controls) {
            var list = new List<FrameworkElement>();
            foreach (FrameworkElement item in controls)
                list.Add(item);

            return list;
        }

        internal static Window FindWindowViewer(StiWpfDashboardViewerControl viewer) {
            return StiWindowHelper.FindWindow(viewer);
        }

        /// <summary>
        /// Returns an empty list for a null viewer. It reads the viewer's panelElements field
        /// directly rather than going through IStiWpfDashboardViewer.
        /// </summary>
        internal static List<FrameworkElement> GetViewerControls(StiWpfDashboardViewerControl viewer) {
            var list = new List<FrameworkElement>();
            if (viewer != null) {
                foreach (FrameworkElement item in viewer.panelElements.Children)
                    list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns the same result as GetDashboardList: null for a null report, otherwise the
        /// enabled dashboard pages.
        /// </summary>
        public static List<StiDashboard> GetDashboards(StiReport report) {
            if (report == null) return null;

            return report.Pages
                .OfType<StiDashboard>()
                .Where(d => d.Enabled)
                .ToList();
        }

        public static StiWpfDashboardViewerControl CreateViewerControl(StiReport report) {
            return new StiWpfDashboardViewerControl(report, -1);
        }

        #endregion
    }
}
