/*
 * Font entry for the grid: the constructor sets a fixed id, and GetProperty returns a new
 * StiFontProperty for the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiFontPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFontProperty(progGrid, objs);
        }

        public StiFontPropertyObject()
        {
            ObjectId = StiPropertyObjectId.FontProperty;
        }
    }
}
