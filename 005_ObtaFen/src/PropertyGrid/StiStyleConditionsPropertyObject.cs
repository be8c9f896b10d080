/*
 * Property-grid entry whose GetProperty hands back a new StiStyleConditionsProperty, built from
 * the grid and the selected objects, on every call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiStyleConditionsPropertyObject : StiPropertyObject
    {
        #region Методы
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiStyleConditionsProperty(progGrid, objs);
        }        

        /// <summary>
        /// Tags the entry with the style-conditions ObjectId.
        /// </summary>
        public StiStyleConditionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.StyleConditionsPropertyObject;
        }
        #endregion
    }
}
