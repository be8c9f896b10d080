/*
 * Pairs the ChartFilters id with a factory that wraps the grid and selected objects in a new
 * StiChartFilterProperty for each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartFiltersPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartFilterProperty(progGrid, objs);
        }

        public StiChartFiltersPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartFilters;
        }
    }
}
