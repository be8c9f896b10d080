/*
 * Links the Filters property id to a filter grid property: the constructor sets the id, and
 * GetProperty wraps the grid and object array.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiFiltersPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFilterProperty(progGrid, objs);
        }

        public StiFiltersPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Filters;
        }
    }
}
