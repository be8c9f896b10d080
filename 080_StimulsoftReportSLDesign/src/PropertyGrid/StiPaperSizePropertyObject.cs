/*
 * Paper-size entry registered under the PageProperty id; GetProperty returns a new
 * StiPaperSizeProperty for the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiPaperSizePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiPaperSizeProperty(progGrid, objs);
        }

        public StiPaperSizePropertyObject()
        {
            ObjectId = StiPropertyObjectId.PageProperty;
        }
    }
}
