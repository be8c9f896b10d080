/*
 * Maps the Condition id to a StiCrossGroupHeaderBandConditionProperty editor, which is created
 * fresh with the grid and selected objects on every GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiConditionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCrossGroupHeaderBandConditionProperty(progGrid, objs);
        }

        public StiConditionPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Condition;
        }
    }
}
