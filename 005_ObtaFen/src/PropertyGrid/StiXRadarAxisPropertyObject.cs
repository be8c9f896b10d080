/*
 * Property-grid entry that passes the grid and selected objects into a new StiXRadarAxisProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiXRadarAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiXRadarAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the radar X-axis ObjectId.
        /// </summary>
        public StiXRadarAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.XRadarAxisPropertyObject;
        }
        #endregion
    }
}
