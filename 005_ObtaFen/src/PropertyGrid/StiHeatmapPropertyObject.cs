/*
 * Links the Heatmap property id to a heatmap grid property: the constructor sets the id, and
 * GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiHeatmapPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiHeatmapProperty(progGrid, objs);
        }

        public StiHeatmapPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Heatmap;
        }
    }
}
