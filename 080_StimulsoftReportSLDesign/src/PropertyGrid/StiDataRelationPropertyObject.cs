/*
 * Pairs the Relation id with a factory that wraps the grid and the selected objects in a new
 * StiDataRelationProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDataRelationPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataRelationProperty(progGrid, objs);
        }

        public StiDataRelationPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Relation;
        }
    }
}
