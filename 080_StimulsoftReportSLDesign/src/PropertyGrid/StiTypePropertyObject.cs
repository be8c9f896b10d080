/*
 * Registers the Type grid entry: construction fixes the id, and GetProperty wraps the grid and
 * selected objects in a new StiTypeProperty without any name or flags.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTypePropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTypeProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiTypePropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Type;
        }
        #endregion
    }
}
