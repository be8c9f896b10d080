/*
 * Defines the property grid's chart-filters entry, tagged with the ChartFilters id in its
 * constructor.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiChartFiltersPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // Each call builds a new StiChartFilterProperty over the grid and the selected
            // objects.
            return new StiChartFilterProperty(progGrid, objs);
        }

        public StiChartFiltersPropertyObject()
            : base()
        {
            this.ObjectId = StiPropertyObjectId.ChartFilters;
        }
    }
}
