/*
 * Registers the Watermark grid entry; the constructor sets the fixed id, and each GetProperty call
 * returns a new StiWatermarkProperty built from the grid and selected objects.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiWatermarkPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiWatermarkProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiWatermarkPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Watermark;
        }
        #endregion
    }
}
