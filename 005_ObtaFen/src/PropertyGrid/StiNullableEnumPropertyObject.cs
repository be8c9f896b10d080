/*
 * Describes a nullable enum entry of the property grid. The constructor stores an identifier and
 * an explicit name, and GetProperty builds a StiNullableEnumProperty from the objects and that
 * name only, without the identifier or any flags.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNullableEnumPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiNullableEnumProperty(progGrid, objs, this.propertyName);
        }

        #endregion

        public StiNullableEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
    }
}
