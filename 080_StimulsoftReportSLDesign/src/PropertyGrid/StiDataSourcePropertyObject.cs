/*
 * Pairs the DataSource id with a factory that wraps the grid and the selected objects in a new
 * StiDataSourceProperty on each GetProperty call.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDataSourcePropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDataSourceProperty(progGrid, objs);
        }

        public StiDataSourcePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.DataSource;
        }
    }
}
