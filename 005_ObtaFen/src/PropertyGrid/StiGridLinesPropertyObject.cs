/*
 * Links the GridLines property id to a grid-lines grid property: the constructor sets the id, and
 * GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiGridLinesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGridLinesProperty(progGrid, objs);
        }

        public StiGridLinesPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.GridLines;
        }
    }
}
