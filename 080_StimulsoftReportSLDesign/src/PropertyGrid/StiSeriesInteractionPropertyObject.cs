/*
 * Series-interaction entry: the constructor sets a fixed id, and GetProperty builds a
 * StiSeriesInteractionProperty from the grid and objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSeriesInteractionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSeriesInteractionProperty(progGrid, objs);
        }

        public StiSeriesInteractionPropertyObject()
        {
            ObjectId = StiPropertyObjectId.SeriesInteraction;
        }
    }
}
