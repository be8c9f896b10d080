/*
 * Pairs the ChartTitle id with a factory that wraps the grid and the selected objects in a new
 * StiChartTitleProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartTitlePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartTitleProperty(progGrid, objs);
        }

        public StiChartTitlePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartTitle;
        }
    }
}
