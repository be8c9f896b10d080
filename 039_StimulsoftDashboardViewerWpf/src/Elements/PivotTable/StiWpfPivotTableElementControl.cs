/*
 * Hosts a pivot table element inside a scroll viewer. CreateChild wraps the grid control in a
 * scroller with automatic scrollbars. It also refreshes the action buttons whenever the mouse
 * enters or leaves either the scroller or the grid. GetOrCreateData builds the pivot cache entry
 * first and only then asks for the element's table. RefreshChild converts the table into a
 * cross-tab, builds its cross, hands that cross to the grid control and stores the cross-tab in a
 * per-element cache.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.PivotTable
{
    public class StiWpfPivotTableElementControl : StiWpfElementControl, IStiRefreshControl
    {
        /// <summary>
        /// Virtual so derived controls can change how updates are handled; by default it repaints
        /// only for this element's own updates.
        /// </summary>
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                InvalidateVisual();
        }

        #region Properties
        private StiWpfPivotTableContainerControl ContainerControl { get; set; }
        #endregion

        #region Methods.Override

        public override StiDataTable GetOrCreateData()
        {
            // A null pivot result makes this return null without requesting the element table.
            var cacheResult = StiElementDataCache.GetOrCreatePivot(Element as IStiPivotTableElement, new StiPivotTableCreator(), StiDataRequestOption.All);
            return cacheResult == null ? null : StiElementDataCache.GetOrCreate(Element, StiDataRequestOption.All);
        }

        public override void CreateChild()
        {
            ContainerControl = new StiWpfPivotTableContainerControl(Viewer, this, Element as StiPivotTableElement)
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };

            // This scroller becomes Child, which the grid control reads as a ScrollViewer when it
            // scrolls to keep the selected cell visible.
            var scroller = new StiSimpleScrollViewer
            {
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Top,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Content = ContainerControl
            };
            // The scroller carries the element in its Tag.
            scroller.Tag = Element;
            Child = scroller;

            // Handlers are attached to both the scroller and the grid, so moving the mouse between
            // them refreshes the buttons.
            Child.MouseEnter += (a, b) => RefreshActionButtons();
            Child.MouseLeave += (a, b) => RefreshActionButtons();
            ContainerControl.MouseEnter += (a, b) => RefreshActionButtons();
            ContainerControl.MouseLeave += (a, b) => RefreshActionButtons();

            Content = Child;
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            // Only a null table shows no result; an empty table still goes through conversion.
            IsShowNoResult = dataTable == null;
            if (dataTable == null)
                return;

            var element = this.Element as StiPivotTableElement;

            // The same argument 1 is passed to both the conversion and the build.
            var crossTab = StiPivotTableHelper.ConvertToCrossTab(element, dataTable, 1);
            StiPivotTableHelper.BuildCross(crossTab, dataTable, element, 1);

            // The grid control is null before CreateChild runs; the cross-tab is still built and
            // cached in that case.
            this.ContainerControl?.MakeGrid(crossTab.CrossTabInfo.Cross, element);

            // The cached cross-tab is stored under the element, and the element's converted state
            // is then recorded as false.
            StiPivotTableToCrossTabCache.Put(element, crossTab);
            StiPivotToConvertedStateCache.PutFalse(element);
        }
        #endregion

        #region Ctor
        public StiWpfPivotTableElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
