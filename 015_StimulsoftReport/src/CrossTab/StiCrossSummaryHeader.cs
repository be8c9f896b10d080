using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes the header of a summary of a cross-tab that has several: its text heads the cells of the summary.
    /// </summary>
    public class StiCrossSummaryHeader : StiCrossField
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossSummaryHeader");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossSummaryHeader();
        }
    }
}
