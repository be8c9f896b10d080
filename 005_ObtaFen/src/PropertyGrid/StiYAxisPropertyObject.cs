/*
 * Property-grid entry that passes the grid and selected objects into a new StiYAxisProperty on
 * each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiYAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiYAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the Y-axis ObjectId.
        /// </summary>
        public StiYAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.YAxisPropertyObject;
        }
        #endregion
    }
}
