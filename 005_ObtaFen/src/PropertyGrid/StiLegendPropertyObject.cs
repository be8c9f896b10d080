/*
 * Links the Legend property id to a legend grid property: the constructor sets the id, and
 * GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiLegendPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLegendProperty(progGrid, objs);
        }

        public StiLegendPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Legend;
        }
    }
}
