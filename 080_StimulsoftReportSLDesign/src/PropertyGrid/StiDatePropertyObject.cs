/*
 * Describes a date entry. Its single constructor needs an explicit property name, which
 * GetProperty passes with the grid and selection to each new StiDateProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDatePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDateProperty(progGrid, objs, propertyName);
        }

        public StiDatePropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
