using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// What the second engine (EngineV2) finds of a data band in its container.
    /// </summary>
    public class StiDataBandInfoV2
    {
        #region Properties
        /// <summary>
        /// Gets or sets the header bands of the data band, as StiDataBandV2Builder.FindHeaders finds them; null until then.
        /// </summary>
        public StiComponentsCollection Headers { get; set; }
        #endregion
    }
}
