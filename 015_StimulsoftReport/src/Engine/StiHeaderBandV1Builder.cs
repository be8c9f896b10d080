using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds header bands for the first engine (EngineV1).
    /// </summary>
    public class StiHeaderBandV1Builder
    {
        #region Methods
        /// <summary>
        /// Returns the data band that the header band belongs to: the first data band after it in its container.
        /// </summary>
        public static StiBand GetMaster(StiHeaderBand header)
        {
            var comps = header?.Parent?.Components;
            if (comps == null) return null;

            for (var index = comps.IndexOf(header) + 1; index < comps.Count; index++)
            {
                if (comps[index] is StiDataBand dataBand)
                    return dataBand;
            }
            return null;
        }
        #endregion
    }
}
