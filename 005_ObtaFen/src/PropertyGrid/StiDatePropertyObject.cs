/*
 * Supplies a date entry for the property grid. The caller gives the id and the name separately, so
 * the name need not equal the id's string, and GetProperty passes the name to a new ObtaFen
 * StiDateProperty.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiDatePropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiDateProperty(progGrid, objs, propertyName);
        }
        #endregion

        public StiDatePropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
