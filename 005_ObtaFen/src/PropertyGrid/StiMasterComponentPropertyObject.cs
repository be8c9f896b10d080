/*
 * Links the MasterComponent id to a master-component grid property: the constructor fixes the id,
 * and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiMasterComponentPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMasterComponentProperty(progGrid, objs);
        }

        public StiMasterComponentPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.MasterComponent;
        }
    }
}
