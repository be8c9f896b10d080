/*
 * Restrictions entry with a fixed id; GetProperty returns a new StiRestrictionsProperty for the
 * grid and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiRestrictionsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiRestrictionsProperty(progGrid, objs);
        }


        public StiRestrictionsPropertyObject()
        {
            ObjectId = StiPropertyObjectId.Restrictions;
        }
    }
}
