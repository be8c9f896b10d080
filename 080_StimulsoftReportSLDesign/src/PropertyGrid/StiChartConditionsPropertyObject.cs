/*
 * Pairs the ChartConditions id with a factory that wraps the grid and the selected objects in a
 * new StiChartConditionsProperty for each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartConditionsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiChartConditionsProperty(progGrid, objs);
        }

        public StiChartConditionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ChartConditions;
        }
    }
}
