/*
 * Pairs the Border id with a factory that wraps the grid and the selected objects in a new
 * StiBorderProperty on every GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBorderPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBorderProperty(progGrid, objs);
        }

        public StiBorderPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Border;
        }
    }
}
