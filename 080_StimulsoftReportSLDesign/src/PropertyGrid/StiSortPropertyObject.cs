/*
 * Sort entry: the constructor fixes the id, and GetProperty returns a new StiSortProperty for the
 * grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSortPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSortProperty(progGrid, objs);
        }

        public StiSortPropertyObject()
        {
            ObjectId = StiPropertyObjectId.Sort;
        }
    }
}
