/*
 * Filter entry for the grid: the constructor fixes the id, and GetProperty returns a new
 * StiFilterProperty given only the grid and the objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiFiltersPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFilterProperty(progGrid, objs);
        }

        public StiFiltersPropertyObject()
        {
            ObjectId = StiPropertyObjectId.FilterProperty;
        }
    }
}
