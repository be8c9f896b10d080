/*
 * Legend entry: the constructor fixes the id, and GetProperty returns a new StiLegendProperty for
 * the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiLegendPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLegendProperty(progGrid, objs);
        }

        public StiLegendPropertyObject()
        {
            ObjectId = StiPropertyObjectId.Legend;
        }
    }
}
