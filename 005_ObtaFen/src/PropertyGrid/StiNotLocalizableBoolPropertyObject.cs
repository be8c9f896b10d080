/*
 * Describes a bool entry of the property grid with an explicit name. GetProperty builds a
 * StiBoolProperty from the identifier, the name, three false flags and a final true, all fixed
 * here, so only the identifier and the name vary between instances.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNotLocalizableBoolPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBoolProperty(progGrid, objs, this.ObjectId, propertyName, false, false, false, true);
        }

        #endregion
        
        #region StiNotLocalizableBoolPropertyObject.Constructors
        public StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
