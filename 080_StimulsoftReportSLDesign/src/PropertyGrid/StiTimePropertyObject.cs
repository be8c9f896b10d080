/*
 * Describes a time-valued grid entry from an id and an explicit name. GetProperty creates a
 * StiTimeProperty for the selected objects and passes it only that name, because this class keeps
 * no flags of its own.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTimePropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTimeProperty(progGrid, objs, this.propertyName);
        }
        #endregion

        #region Constructors
        public StiTimePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
