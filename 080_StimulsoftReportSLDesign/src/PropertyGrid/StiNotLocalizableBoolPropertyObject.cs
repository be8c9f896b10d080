/*
 * Boolean grid entry with only an id and an explicit name; GetProperty builds a StiBoolProperty
 * with false for its first three flags and true for the fourth.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNotLocalizableBoolPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBoolProperty(progGrid, objs, propertyName, false, false, false, true);
        }

        public StiNotLocalizableBoolPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
