/*
 * Grid entry for globalization strings: the constructor fixes the id, and GetProperty creates a
 * StiGlobalizationStringsProperty from the grid and the objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiGlobalizationStringsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGlobalizationStringsProperty(progGrid, objs);
        }


        public StiGlobalizationStringsPropertyObject()
        {
            ObjectId = StiPropertyObjectId.Globalization;
        }
    }
}
