/*
 * Supplies a decimal entry for the property grid. The caller's id and name are stored
 * independently, and GetProperty passes only the name to a new ObtaFen StiDecimalProperty.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiDecimalPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiDecimalProperty(progGrid, objs, propertyName);
        }
        #endregion

        public StiDecimalPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
