/*
 * Long-valued grid entry: the single constructor takes the id and an explicit property name, which
 * GetProperty passes to a new StiLongProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiLongPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLongProperty(progGrid, objs, propertyName);
        }

        public StiLongPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
