/*
 * Registers the style-conditions editor with the property grid: tagged with
 * StiPropertyObjectId.StyleConditions, it builds a StiStyleConditionsProperty for the given grid
 * and selection on request.
 */
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStyleConditionsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiStyleConditionsProperty(progGrid, objs);
        }

        public StiStyleConditionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.StyleConditions;
        }
    }
}
