/*
 * Under the Map id, GetProperty returns a map editor property built from the grid and objects; the
 * constructor fixes that id.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiMapEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMapEditorProperty(progGrid, objs);
        }

        public StiMapEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Map;
        }
    }
}
