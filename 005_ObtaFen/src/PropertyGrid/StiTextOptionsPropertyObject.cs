/*
 * Property-grid entry that passes the grid and selected objects into a new StiTextOptionsProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTextOptionsPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTextOptionsProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the text-options ObjectId.
        /// </summary>
        public StiTextOptionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.TextOptionsPropertyObject;
        }
        #endregion
    }
}
