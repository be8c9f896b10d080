/*
 * Pairs the Container id with a factory that wraps the grid and the selected objects in a new
 * StiContainerProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiContainerPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiContainerProperty(progGrid, objs);
        }

        public StiContainerPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Container;
        }
    }
}
