/*
 * Property-grid entry that passes the grid and selected objects into a new StiTextEditorProperty
 * on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTextEditorPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTextEditorProperty(progGrid, objs);
        }

        /// <summary>
        /// Tags the entry with the text-editor ObjectId.
        /// </summary>
        public StiTextEditorPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.TextEditorPropertyObject;
        }
        #endregion
    }
}
