/*
 * Pairs the ChartStyle id with a factory that wraps the grid and the selected objects in a new
 * StiChartStyleProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartStylePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartStyleProperty(progGrid, objs);
        }

        public StiChartStylePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartStyle;
        }
    }
}
