/*
 * Nullable-float grid entry: the id and an explicit property name are stored, and GetProperty
 * passes the name with the grid and objects to a new StiNullableFloatProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNullableFloatPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiNullableFloatProperty(progGrid, objs, propertyName);
        }

        public StiNullableFloatPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
