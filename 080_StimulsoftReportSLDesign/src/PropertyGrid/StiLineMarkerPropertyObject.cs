/*
 * Line-marker grid entry with a fixed id; GetProperty builds a StiLineMarkerProperty from the grid
 * and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiLineMarkerPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLineMarkerProperty(progGrid, objs);
        }

        public StiLineMarkerPropertyObject()
        {
            ObjectId = StiPropertyObjectId.LineMarker;
        }
    }
}
