/*
 * Under the Line id, GetProperty returns a line-marker property built from the grid and objects;
 * the constructor fixes that id.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiLineMarkerPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiLineMarkerProperty(progGrid, objs);
        }

        public StiLineMarkerPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Line;
        }
    }
}
