/*
 * Property-grid entry that passes the grid and selected objects into a new StiXAxisProperty on
 * each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiXAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiXAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the X-axis ObjectId.
        /// </summary>
        public StiXAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.XAxisPropertyObject;
        }
        #endregion
    }
}
