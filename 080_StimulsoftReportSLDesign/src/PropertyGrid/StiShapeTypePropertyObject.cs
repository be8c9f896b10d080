/*
 * Shape-type grid entry with a fixed id; GetProperty creates a StiShapeTypeProperty from the grid
 * and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiShapeTypePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiShapeTypeProperty(progGrid, objs);
        }

        public StiShapeTypePropertyObject()
        {
            ObjectId = StiPropertyObjectId.ShapeType;
        }
    }
}
