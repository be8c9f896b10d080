/*
 * Under the Interaction id, GetProperty returns an interaction editor property built from the grid
 * and objects; the constructor fixes that id.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiInteractionEditorPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiInteractionEditorProperty(progGrid, objs);
        }

        public StiInteractionEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Interaction;
        }
    }
}
