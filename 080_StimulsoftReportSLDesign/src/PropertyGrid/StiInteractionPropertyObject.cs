/*
 * Interaction-collection entry: GetProperty creates a StiInteractionProperty for the grid and
 * objects, passing false for all four of its flag arguments.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiInteractionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiInteractionProperty(progGrid, objs, false, false, false, false);
        }

        public StiInteractionPropertyObject()
        {
            ObjectId = StiPropertyObjectId.InteractionCollection;
        }
    }
}
