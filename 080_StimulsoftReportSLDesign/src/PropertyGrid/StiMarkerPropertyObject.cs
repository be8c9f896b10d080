/*
 * Marker grid entry: the constructor sets a fixed id, and GetProperty returns a new
 * StiMarkerProperty for the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiMarkerPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMarkerProperty(progGrid, objs);
        }

        public StiMarkerPropertyObject()
        {
            ObjectId = StiPropertyObjectId.MarkerProperty;
        }
    }
}
