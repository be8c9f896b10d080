/*
 * Shift-mode entry: the constructor sets a fixed id, and GetProperty returns a new
 * StiShiftModeProperty for the grid and the objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiShiftModePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiShiftModeProperty(progGrid, objs);
        }

        public StiShiftModePropertyObject()
        {
            ObjectId = StiPropertyObjectId.ShiftMode;
        }
    }
}
