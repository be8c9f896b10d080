/*
 * Property-grid entry whose GetProperty returns a new StiWaterfallAreaProperty, built from the
 * grid and the selected objects, on every call.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiWaterfallAreaPropertyObject : StiPropertyObject
    {
        #region Методы
        /// <summary>
        /// Nothing is cached, so two calls yield two separate instances.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiWaterfallAreaProperty(progGrid, objs);
        }        

        public StiWaterfallAreaPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ClusteredColumnAreaPropertyObject;
        }
        #endregion
    }
}
