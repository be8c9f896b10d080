/*
 * Describes a decimal entry. The id and an explicit property name are set once, and the name is
 * handed, with the grid and selection, to every new StiDecimalProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDecimalPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDecimalProperty(progGrid, objs, propertyName);
        }

        public StiDecimalPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
