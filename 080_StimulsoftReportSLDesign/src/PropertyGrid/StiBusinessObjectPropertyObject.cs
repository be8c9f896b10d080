/*
 * Pairs the BusinessObject id with a factory that wraps the grid and the selected objects in a new
 * StiBusinessObjectProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBusinessObjectPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBusinessObjectProperty(progGrid, objs);
        }

        public StiBusinessObjectPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.BusinessObject;
        }
    }
}
