/*
 * Links the GroupHeaderEditor id to a group-header editor property: the constructor fixes the id,
 * and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiGroupHeaderEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGroupHeaderEditorProperty(progGrid, objs);
        }

        public StiGroupHeaderEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.GroupHeaderEditor;
        }
    }
}
