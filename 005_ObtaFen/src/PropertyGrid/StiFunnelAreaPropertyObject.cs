/*
 * Links the FunnelArea property id to a funnel-area grid property: the constructor sets the id,
 * and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiFunnelAreaPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFunnelAreaProperty(progGrid, objs);
        }

        public StiFunnelAreaPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.FunnelArea;
        }
    }
}
