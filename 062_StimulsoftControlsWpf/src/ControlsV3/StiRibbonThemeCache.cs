using System.Collections.Generic;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The colour palettes of the colour pickers, made once; the Office palette comes first and is
    /// the one the pickers show by default.
    /// </summary>
    public static class StiRibbonThemeCache
    {
        #region Fields
        private static List<StiRibbonTheme> themes;
        #endregion

        #region Methods
        public static List<StiRibbonTheme> Get()
        {
            return themes ?? (themes = new List<StiRibbonTheme>
            {
                new StiOfficeRibbonTheme(),
                new StiBasisRibbonTheme(),
                new StiBendedRibbonTheme(),
                new StiBerlinRibbonTheme(),
                new StiCircuitRibbonTheme(),
                new StiDamaskRibbonTheme(),
                new StiDividendRibbonTheme(),
                new StiDropletRibbonTheme(),
                new StiFacetRibbonTheme(),
                new StiFrameRibbonTheme(),
                new StiGalleryRibbonTheme(),
                new StiGallery2RibbonTheme(),
                new StiIntegralRibbonTheme(),
                new StiIonRibbonTheme(),
                new StiIonBoardroomRibbonTheme(),
                new StiMainEventRibbonTheme(),
                new StiMeshRibbonTheme(),
                new StiMetropolitenRibbonTheme(),
                new StiOrganicRibbonTheme(),
                new StiParallaxRibbonTheme(),
                new StiParcelRibbonTheme(),
                new StiQuotableRibbonTheme(),
                new StiRetrospectRibbonTheme(),
                new StiSavonRibbonTheme(),
                new StiSlateRibbonTheme(),
                new StiSliceRibbonTheme(),
                new StiVaporTrailRibbonTheme(),
                new StiViewRibbonTheme(),
                new StiWispRibbonTheme(),
                new StiWoodTypeRibbonTheme()
            });
        }
        #endregion
    }
}
