/*
 * Pairs the ConstantLines id with a factory that wraps the grid and the selected objects in a new
 * StiConstantLinesProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiConstantLinesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiConstantLinesProperty(progGrid, objs);
        }

        public StiConstantLinesPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ConstantLines;
        }
    }
}
