/*
 * Property-grid entry that passes the grid and selected objects into a new StiYRadarAxisProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiYRadarAxisPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiYRadarAxisProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the radar Y-axis ObjectId.
        /// </summary>
        public StiYRadarAxisPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.YRadarAxisPropertyObject;
        }
        #endregion
    }
}
