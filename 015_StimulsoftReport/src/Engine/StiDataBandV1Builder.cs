using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds data bands for the first engine (EngineV1).
    /// </summary>
    public class StiDataBandV1Builder : StiV1Builder
    {
        #region Methods
        /// <summary>
        /// Returns the header bands of the data band: those of its container whose master it is.
        /// </summary>
        public StiComponentsCollection GetHeaders(StiDataBand masterBand)
        {
            var headers = new StiComponentsCollection();
            var comps = masterBand?.Parent?.Components;
            if (comps == null) return headers;

            foreach (StiComponent component in comps)
            {
                if (component is StiHeaderBand header && StiHeaderBandV1Builder.GetMaster(header) == masterBand)
                    headers.Add(header);
            }
            return headers;
        }
        #endregion
    }
}
