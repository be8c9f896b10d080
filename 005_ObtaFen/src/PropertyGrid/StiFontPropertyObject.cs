/*
 * Builds font grid properties under any chosen property id, defaulting to Font, so one class can
 * serve several font-valued ids.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiFontPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // The enum member name of ObjectId is passed on as text, so the default constructor
            // yields "Font" here.
            return new StiFontProperty(progGrid, objs, this.ObjectId.ToString());
        }

        public StiFontPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Font;
        }

        public StiFontPropertyObject(StiPropertyObjectId id)
        {
            this.ObjectId = id;
        }
    }
}
