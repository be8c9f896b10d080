/*
 * Pairs the CheckBoxValues id with a factory that wraps the grid and the selected objects in a new
 * StiCheckBoxValuesProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiCheckBoxValuesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCheckBoxValuesProperty(progGrid, objs);
        }

        public StiCheckBoxValuesPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.CheckBoxValues;
        }
    }
}
