/*
 * Pairs the BarCodePropertyObject id with a factory that wraps the grid and selected objects in a
 * new StiBarCodeExpressionProperty each time GetProperty is called.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBarCodeExpressionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBarCodeExpressionProperty(progGrid, objs);
        }

        public StiBarCodeExpressionPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.BarCodePropertyObject;
        }
    }
}
