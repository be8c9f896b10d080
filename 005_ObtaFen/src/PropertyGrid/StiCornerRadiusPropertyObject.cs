/*
 * Supplies the corner radius entry for the property grid. The id is fixed to CornerRadius and the
 * name is chosen by the caller, and GetProperty passes that name to a new ObtaFen
 * StiCornerRadiusProperty.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiCornerRadiusPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiCornerRadiusProperty(progGrid, objs, propertyName);
        }
        #endregion

        public StiCornerRadiusPropertyObject(string propertyName)
        {
            this.ObjectId = StiPropertyObjectId.CornerRadius;
            this.propertyName = propertyName;
        }
    }
}
