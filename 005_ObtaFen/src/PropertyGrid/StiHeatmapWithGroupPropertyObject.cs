/*
 * Links the HeatmapWithGroup id to a grouped-heatmap grid property: the constructor fixes the id,
 * and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiHeatmapWithGroupPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiHeatmapWithGroupProperty(progGrid, objs);
        }

        public StiHeatmapWithGroupPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.HeatmapWithGroup;
        }
    }
}
