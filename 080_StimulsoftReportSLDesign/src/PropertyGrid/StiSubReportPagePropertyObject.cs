/*
 * Registers the SubReportPage grid entry: construction fixes the id, and GetProperty returns a new
 * StiSubReportPageProperty for the grid and the chosen objects, with no name or flags.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSubReportPagePropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSubReportPageProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiSubReportPagePropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SubReportPage;
        }
        #endregion
    }
}
