/*
 * Builds the grid of a dashboard pivot table element from a data table. It converts the element
 * into a cross-tab and caches it, then reuses or creates the element's cached container, made
 * without a control or canvas. It fills the cross and rebuilds the container's grid.
 */
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    public class StiPivotTableCreator : IStiPivotTableCreator
    {
        #region IStiPivotTableCreator
        public void Create(IStiPivotTableElement element, StiDataTable dataTable)
        {
            var pivotTable = element as StiPivotTableElement;

            var cross = StiPivotTableHelper.ConvertToCrossTab(pivotTable, dataTable, 1);
            StiPivotTableToCrossTabCache.Put(element, cross);

            var pivotContainer = StiPivotToContainerCache.Get(element) as StiPivotTableContainer;

            if (pivotContainer == null)
            {
                pivotContainer = new StiPivotTableContainer(null, null, pivotTable);
                StiPivotToContainerCache.Put(element, pivotContainer);
            }

            // The cross is filled before MakeGrid reads its computed cells.
            StiPivotTableHelper.BuildCross(cross, dataTable, pivotTable, 1);
            pivotContainer.MakeGrid(cross.CrossTabInfo.Cross, pivotTable);
        }
        #endregion
    }
}
