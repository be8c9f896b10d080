/*
 * Series entry: the constructor fixes the id, and GetProperty returns a new StiSeriesProperty for
 * the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSeriesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSeriesProperty(progGrid, objs);
        }

        public StiSeriesPropertyObject()
        {
            ObjectId = StiPropertyObjectId.Series;
        }
    }
}
