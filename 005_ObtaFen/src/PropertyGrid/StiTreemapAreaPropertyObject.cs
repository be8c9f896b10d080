/*
 * Property-grid entry whose GetProperty returns a new StiTreemapAreaProperty, built from the grid
 * and the selected objects, on every call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTreemapAreaPropertyObject : StiPropertyObject
    {
        #region Методы
        /// <summary>
        /// Nothing is cached, so two calls yield two separate instances.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTreemapAreaProperty(progGrid, objs);
        }        

        public StiTreemapAreaPropertyObject()
        {
            ObjectId = StiPropertyObjectId.ClusteredColumnAreaPropertyObject;
        }
        #endregion
    }
}
