/*
 * Links the GroupHeaderExpression id to a group-header expression property: the constructor fixes
 * the id, and GetProperty wraps the given grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiGroupHeaderExpressionPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGroupHeaderExpressionProperty(progGrid, objs);
        }

        public StiGroupHeaderExpressionPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.GroupHeaderExpression;
        }
    }
}
