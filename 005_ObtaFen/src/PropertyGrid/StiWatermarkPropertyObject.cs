/*
 * Property-grid entry that passes the grid and selected objects into a new StiWatermarkProperty on
 * each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiWatermarkPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiWatermarkProperty(progGrid, objs);
        }        

        /// <summary>
        /// Tags the entry with the watermark ObjectId.
        /// </summary>
        public StiWatermarkPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.WatermarkPropertyObject;
        }
        #endregion
    }
}
