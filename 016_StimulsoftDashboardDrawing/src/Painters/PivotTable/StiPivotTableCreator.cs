/*
 * Prepares a pivot table element for drawing by converting it and its data table into a cross tab
 * and caching that cross tab per element. It then reuses the element's cached container or creates
 * and caches a new one. Finally it rebuilds that container's grid from the cross tab's computed
 * layout.
 */
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    public class StiPivotTableCreator : IStiPivotTableCreator
    {
        public void Create(IStiPivotTableElement element, StiDataTable dataTable)
        {
            var pt = element as StiPivotTableElement;
            var crossTab = StiPivotTableHelper.ConvertToCrossTab(pt, dataTable, 1);
            StiPivotTableToCrossTabCache.Put(element, crossTab);

            StiPivotTableContainer pivotTableContainer;
            var cachedContainer = StiPivotToContainerCache.Get(element) as StiPivotTableContainer;
            if (cachedContainer == null)
            {
                pivotTableContainer = new StiPivotTableContainer(null, pt);
                StiPivotToContainerCache.Put(element, pivotTableContainer);
            }
            else
                pivotTableContainer = cachedContainer;
            
            // The grid is rebuilt on every call, including for a reused container, so it always
            // reflects the latest data table.
            pivotTableContainer.MakeGrid(crossTab.CrossTabInfo.Cross, pt);
        }
    }
}
