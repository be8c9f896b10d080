/*
 * Pairs the Conditions id with a factory that wraps the grid and the selected objects in a new
 * StiConditionsProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiConditionsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiConditionsProperty(progGrid, objs);
        }

        public StiConditionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Conditions;
        }
    }
}
