/*
 * PointF grid entry: the single constructor takes the id and an explicit name, and GetProperty
 * passes the name to a new StiPointFProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiPointFPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiPointFProperty(progGrid, objs, propertyName);
        }

        public StiPointFPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
