/*
 * Describes the heatmap-area entry of the property grid. The parameterless constructor fixes the
 * identifier to HeatmapArea, and GetProperty builds a StiHeatmapAreaProperty for the given
 * objects. No property name is stored, because that editor passes its own.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiHeatmapAreaPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiHeatmapAreaProperty(progGrid, objs);
        }

        #endregion
        
        #region StiHeatmapAreaPropertyObject.Constructors
        public StiHeatmapAreaPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.PropertyGrid.StiPropertyObjectId.HeatmapArea;
        }
        #endregion
    }
}
