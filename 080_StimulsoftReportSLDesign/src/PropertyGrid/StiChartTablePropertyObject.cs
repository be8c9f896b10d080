/*
 * Pairs the ChartTable id with a factory that wraps the grid and the selected objects in a new
 * StiChartTableProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartTablePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTableProperty(progGrid, objs);
        }

        public StiChartTablePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTable;
        }
    }
}
