/*
 * Property-grid entry that passes the grid and selected objects into a new StiTypeProperty on each
 * GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTypePropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTypeProperty(progGrid, objs);
        }        

        /// <summary>
        /// Tags the entry with the type ObjectId.
        /// </summary>
        public StiTypePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.TypePropertyObject;
        }
        #endregion
    }
}
