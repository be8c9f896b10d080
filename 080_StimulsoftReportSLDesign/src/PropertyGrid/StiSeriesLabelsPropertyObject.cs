/*
 * Series-labels grid entry with a fixed id; each GetProperty call returns a new
 * StiSeriesLabelsProperty for the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSeriesLabelsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSeriesLabelsProperty(progGrid, objs);
        }

        public StiSeriesLabelsPropertyObject()
        {
            ObjectId = StiPropertyObjectId.SeriesLabels;
        }
    }
}
