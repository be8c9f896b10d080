/*
 * Describes a data column entry in the property grid. The id, property name and returnFullPath are
 * fixed at construction and passed to each new StiDataColumnProperty. returnFullPath defaults to
 * true when it is omitted.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDataColumnPropertyObject : StiPropertyObject
    {
        private readonly bool returnFullPath;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataColumnProperty(progGrid, objs, propertyName, returnFullPath);
        }

        public StiDataColumnPropertyObject(StiPropertyObjectId objectId,
            string propertyName, bool returnFullPath = true)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.returnFullPath = returnFullPath;
        }

        /// <summary>
        /// A call with only an id binds here, so the name is the enum member name and
        /// returnFullPath is true.
        /// </summary>
        public StiDataColumnPropertyObject(StiPropertyObjectId objectId, bool returnFullPath = true)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.returnFullPath = returnFullPath;
        }
    }
}
