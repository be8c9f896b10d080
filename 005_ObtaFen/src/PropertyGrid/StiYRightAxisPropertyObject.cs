/*
 * Property-grid entry that passes the grid and selected objects into a new StiYRightAxisProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiYRightAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiYRightAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the right Y-axis ObjectId.
        /// </summary>
        public StiYRightAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.YRightAxisPropertyObject;
        }
        #endregion
    }
}
