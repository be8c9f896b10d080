/*
 * Tracks drag state for the designer's page views and finds the page view control that belongs to
 * the selected tab. The constructor subscribes to the designer's ZoomChanged event, so each zoom
 * change is applied to the current tab's page view. GetCurrentCursorPos and the zoom handler both
 * rely on the designer's tab control, report and page coordinate conversion.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.SLDesign
{
	#region StiSLPageView
	public sealed class StiSLPageView
	{
		#region Variables
		internal Stimulsoft.Report.Components.StiComponent DraggingComponent = null;
        internal Stimulsoft.Report.Components.StiComponent DraggingLabelComponent = null;

		public System.Windows.Point StartPos = new System.Windows.Point();

        private StiSLDesignerControl designer;
		#endregion

        #region Methods
		public StiSLPageView(StiSLDesignerControl designer)
		{
			this.designer = designer;
			this.designer.ZoomChanged += new EventHandler(OnZoomChanged);
		}

        public System.Windows.Point GetCurrentCursorPos()
        {
            // When the selected tab index is at or beyond the page count, no page conversion
            // happens and (0,0) is returned as is.
            if (designer.tabControlDesigner.SelectedIndex < designer.Report.Pages.Count)
            {
                // The point is always (0,0), so the result is the view origin in page units,
                // snapped by the current page's GridSize and the report's AlignToGrid setting.
                System.Windows.Point p = new System.Windows.Point(0, 0);
                double x = designer.XToPage(p.X);
                double y = designer.YToPage(p.Y);
                x = StiAlignValue.AlignToGrid(x, designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);
                y = StiAlignValue.AlignToGrid(y, designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);

                return new System.Windows.Point(x, y);
            }
            return new System.Windows.Point(0, 0);
        }

        /// <summary>
        /// Returns PageViewControl corresponding to the current tab.
        /// </summary>
        /// <returns></returns>
        public StiSLPageViewControl GetCurrentPageView()
        {
            int tabIndex = this.designer.tabControlDesigner.SelectedIndex;

            // Both fallbacks send a missing report, or a tab past the last page, to the first tab.
            if (this.designer.Report == null) tabIndex = 0;
            if (this.designer.Report != null && tabIndex >= this.designer.Report.Pages.Count) tabIndex = 0;

            // With a report and no selected tab (index -1), this check fails and null is returned.
            if (tabIndex != -1 && this.designer.tabControlDesigner.Items.Count > tabIndex)
            {
                TabItem ti = this.designer.tabControlDesigner.Items[tabIndex] as TabItem;
                // Null results when the tab's content is not a StiSLPageViewControl.
                return ti.Content as StiSLPageViewControl;
            }

            return null;
        }

		void OnZoomChanged(object sender, System.EventArgs e)
		{
            StiSLPageViewControl pageView = GetCurrentPageView();
            if (pageView != null)
                pageView.View.SetZoom();
		}
		#endregion		
	}
	#endregion
}
