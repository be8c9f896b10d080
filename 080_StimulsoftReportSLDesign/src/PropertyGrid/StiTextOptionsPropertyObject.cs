/*
 * Registers the TextOptions grid entry: the parameterless constructor sets the id, and each
 * GetProperty call builds a StiTextOptionsProperty from the grid and the selected objects alone.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTextOptionsPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTextOptionsProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiTextOptionsPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextOptions;
        }
        #endregion
    }
}
