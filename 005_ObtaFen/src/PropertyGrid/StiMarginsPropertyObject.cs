/*
 * Links the Margins property id to a margins grid property: the constructor sets the id, and
 * GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiMarginsPropertyObject : StiPropertyObject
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
