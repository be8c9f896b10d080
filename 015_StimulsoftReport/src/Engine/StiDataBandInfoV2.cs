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

        /// <summary>
        /// Gets or sets the footer bands of the data band printed on all pages, as StiDataBandV2Builder.FindFooters finds them; null until then.
        /// </summary>
        public StiComponentsCollection FootersOnAllPages { get; set; }

        /// <summary>
        /// Gets or sets the footer bands of the data band printed on the last page only, as StiDataBandV2Builder.FindFooters finds them.
        /// </summary>
        public StiComponentsCollection FootersOnLastPage { get; set; }
        #endregion
    }
}
