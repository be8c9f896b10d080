using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The builders of components for the first engine (EngineV1), found by the type of the component.
    /// </summary>
    public class StiV1Builder
    {
        #region Methods
        /// <summary>
        /// Returns the builder of components of the type (a data band and the bands derived from it take the data
        /// band's builder); null for other types.
        /// </summary>
        public static StiV1Builder GetBuilder(Type componentType)
        {
            if (componentType != null && typeof(StiDataBand).IsAssignableFrom(componentType))
                return new StiDataBandV1Builder();

            return null;
        }
        #endregion
    }
}
