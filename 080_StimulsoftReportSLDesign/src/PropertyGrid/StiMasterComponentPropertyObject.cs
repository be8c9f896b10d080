/*
 * Grid entry registered under the DataSourceProperty id; its GetProperty returns a new
 * StiMasterComponentProperty for the grid and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiMasterComponentPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMasterComponentProperty(progGrid, objs);
        }

        public StiMasterComponentPropertyObject()
        {
            ObjectId = StiPropertyObjectId.DataSourceProperty;
        }
    }
}
