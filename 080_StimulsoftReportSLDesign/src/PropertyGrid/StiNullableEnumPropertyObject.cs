/*
 * Nullable-enum grid entry: the constructor stores the id and an explicit property name, and
 * GetProperty passes that name with the grid and objects to a new StiNullableEnumProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNullableEnumPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiNullableEnumProperty(progGrid, objs, propertyName);
        }

        public StiNullableEnumPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
