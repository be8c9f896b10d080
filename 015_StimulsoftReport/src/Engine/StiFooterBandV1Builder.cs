using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds footer bands for the first engine (EngineV1).
    /// </summary>
    public class StiFooterBandV1Builder
    {
        #region Methods
        /// <summary>
        /// Returns the data band that the footer band belongs to: the nearest data band before it in its container.
        /// </summary>
        public static StiBand GetMaster(StiFooterBand footer)
        {
            var comps = footer?.Parent?.Components;
            if (comps == null) return null;

            for (var index = comps.IndexOf(footer) - 1; index >= 0; index--)
            {
                if (comps[index] is StiDataBand dataBand)
                    return dataBand;
            }
            return null;
        }
        #endregion
    }
}
