/*
 * Describes a component style entry. The id's enum name is passed straight to each new
 * StiComponentStyleProperty, and the inherited propertyName is never set here.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiComponentStylePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiComponentStyleProperty(progGrid, objs, this.ObjectId.ToString());
        }

        public StiComponentStylePropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
        }
    }
}
