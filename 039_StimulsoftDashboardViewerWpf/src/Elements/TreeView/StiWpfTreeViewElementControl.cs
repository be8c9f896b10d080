/*
 * Base for tree view element controls, with typed access to the hosted tree and to the dashboard
 * element it shows.
 */
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report.Dashboard;


namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeView
{
	public abstract class StiWpfTreeViewElementControl : StiWpfFilterElementControl
    {
        #region  Properties
        protected StiWpfOneTreeView TreeViewControl => Child as StiWpfOneTreeView;

        protected StiTreeViewElement TreeViewElement => Element as StiTreeViewElement;

        /// <summary>
        /// Throws if Element is not a StiTreeViewElement, because TreeViewElement is null in that
        /// case.
        /// </summary>
        protected bool ShowAllValue => TreeViewElement.ShowAllValue;
        #endregion

        #region Constructors (virtual)
        public StiWpfTreeViewElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
