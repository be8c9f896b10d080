/*
 * Registers under the HeaderDockStyle id and wraps the grid and the selected objects in a new
 * StiDockStyleProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDockStylePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDockStyleProperty(progGrid, objs);
        }

        public StiDockStylePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.HeaderDockStyle;
        }
    }
}
