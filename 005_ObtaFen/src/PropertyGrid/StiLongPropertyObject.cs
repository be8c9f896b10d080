/*
 * Describes a long-valued entry of the property grid with an identifier and an explicit name.
 * GetProperty builds a StiLongProperty from just the objects and that name, with no update flags
 * to pass.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiLongPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLongProperty(progGrid, objs, this.propertyName);
        }

        #endregion
        
        #region StiLongPropertyObject.Constructors
        public StiLongPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
