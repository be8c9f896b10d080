/*
 * Property-grid entry that passes the grid and selected objects into a new StiXTopAxisProperty on
 * each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiXTopAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiXTopAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the top X-axis ObjectId.
        /// </summary>
        public StiXTopAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.XTopAxisPropertyObject;
        }
        #endregion
    }
}
