/*
 * Property-grid entry that passes the grid and selected objects into a new StiTextFormatProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTextFormatPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTextFormatProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the text-format ObjectId.
        /// </summary>
        public StiTextFormatPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.TextFormatPropertyObject;
        }
        #endregion
    }
}
