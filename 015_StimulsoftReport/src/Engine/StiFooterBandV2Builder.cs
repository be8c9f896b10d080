using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds footer bands for the second engine (EngineV2).
    /// </summary>
    public class StiFooterBandV2Builder
    {
        #region Methods
        /// <summary>
        /// Returns the data band that the footer band belongs to: the nearest data band before it in its container.
        /// </summary>
        public static StiDataBand GetMaster(StiFooterBand footer)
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
