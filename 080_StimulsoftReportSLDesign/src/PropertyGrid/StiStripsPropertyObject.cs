/*
 * Registers the Strips entry of the property grid: the parameterless constructor fixes the id, and
 * GetProperty wraps the grid and selected objects in a new StiStripsProperty.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStripsPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            // No name or flags are passed here.
            return new StiStripsProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiStripsPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Strips;
        }
        #endregion
    }
}
