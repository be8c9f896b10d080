/*
 * Links the Marker property id to a marker grid property: the constructor sets the id, and
 * GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiMarkerPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMarkerProperty(progGrid, objs);
        }

        public StiMarkerPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Marker;
        }
    }
}
