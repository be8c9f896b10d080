/*
 * Property-grid entry that builds a new StiSubReportEditorProperty from the grid and selected
 * objects each time GetProperty is called.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiSubReportDesignerPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiSubReportEditorProperty(progGrid, objs);
        }        

        /// <summary>
        /// Tags the entry with the sub-report designer ObjectId.
        /// </summary>
        public StiSubReportDesignerPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.SubReportDesignerPropertyObject;
        }
        #endregion
    }
}
