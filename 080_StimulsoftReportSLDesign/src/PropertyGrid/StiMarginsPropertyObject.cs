/*
 * Margins entry with a fixed id; each GetProperty call returns a new StiMarginsProperty for the
 * grid and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiMarginsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMarginsProperty(progGrid, objs);
        }


        public StiMarginsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Margins;
        }
    }
}
