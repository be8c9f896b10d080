/*
 * Pairs the BarCodeTypePropertyObject id with a factory that wraps the grid and selected objects
 * in a new StiBarCodeTypeProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBarCodeTypePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBarCodeTypeProperty(progGrid, objs);
        }

        public StiBarCodeTypePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.BarCodeTypePropertyObject;
        }
    }
}
