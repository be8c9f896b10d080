/*
 * Simple-image grid entry with a fixed id; GetProperty builds a new StiSimpleImageProperty from
 * the grid and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSimpleImagePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSimpleImageProperty(progGrid, objs);
        }

        public StiSimpleImagePropertyObject()
        {
            ObjectId = StiPropertyObjectId.SimpleImageProperty;
        }
    }
}
