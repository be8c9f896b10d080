/*
 * Describes a nullable float entry of the property grid. The constructor stores an identifier and
 * an explicit name, and GetProperty builds a fresh StiNullableFloatProperty from the objects and
 * that name alone, with no flags and without passing the identifier.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNullableFloatPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiNullableFloatProperty(progGrid, objs, this.propertyName);
        }
        #endregion
        
        #region StiNullableFloatPropertyObject.Constructors
        public StiNullableFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
