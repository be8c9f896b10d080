/*
 * Builds the grid editor for the Interaction entry on bands: each StiInteractionProperty it
 * creates gets the grid, the selection and the fixed flags false, false, false, true.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBandInteractionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiInteractionProperty(progGrid, objs, false, false, false, true);
        }

        public StiBandInteractionPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Interaction;
        }
    }
}
