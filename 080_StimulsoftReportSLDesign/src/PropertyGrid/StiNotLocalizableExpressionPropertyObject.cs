/*
 * Expression grid entry with no stored flags. GetProperty always passes false for all three flags
 * to a new StiExpressionProperty, and the constructors set only the id and the name, which is
 * either given or taken from the id's text form.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNotLocalizableExpressionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiExpressionProperty(progGrid, objs, propertyName, false, false, false);
        }

        public StiNotLocalizableExpressionPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiNotLocalizableExpressionPropertyObject(StiPropertyObjectId objectId)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
        }
    }
}
