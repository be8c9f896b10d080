/*
 * Registers the StyleColors grid entry; its constructor sets the fixed id, and each GetProperty
 * call builds a fresh StiStyleColorsProperty over the grid and the selected objects.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStyleColorsPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiStyleColorsProperty(progGrid, objs);
        }
        #endregion

        #region Constructors
        public StiStyleColorsPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StyleColors;
        }
        #endregion
    }
}
