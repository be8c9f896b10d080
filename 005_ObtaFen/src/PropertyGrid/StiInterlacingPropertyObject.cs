/*
 * Links the Interlacing property id to an interlacing grid property: the constructor sets the id,
 * and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiInterlacingPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiInterlacingProperty(progGrid, objs);
        }

        public StiInterlacingPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Interlacing;
        }
    }
}
