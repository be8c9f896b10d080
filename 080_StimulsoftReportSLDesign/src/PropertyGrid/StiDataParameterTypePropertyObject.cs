/*
 * Pairs the DataParameterType id with a factory that wraps the grid and the selected objects in a
 * new StiDataParameterTypeProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDataParameterTypePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataParameterTypeProperty(progGrid, objs);
        }

        public StiDataParameterTypePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.DataParameterType;
        }
    }
}
