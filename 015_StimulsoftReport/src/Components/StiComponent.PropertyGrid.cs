using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;

namespace Stimulsoft.Report.Components
{
    public abstract partial class StiComponent : IStiPropertyGridObject
    {
        #region IStiPropertyGridObject
        [Browsable(false)]
        public string PropName => string.Empty;

        /// <summary>
        /// Gets a collection of properties for specified properties grid. A component that declares
        /// no grid rows of its own gives an empty collection.
        /// </summary>
        public virtual StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            return new StiPropertyCollection();
        }

        /// <summary>
        /// Gets a collection of events for specified properties grid. A component that declares
        /// no grid events of its own gives an empty collection.
        /// </summary>
        public virtual StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return new StiEventCollection();
        }
        #endregion
    }
}
