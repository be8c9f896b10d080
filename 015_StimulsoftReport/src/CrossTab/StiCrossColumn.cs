using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes a column of a cross-tab: its values are the column headers of the cells.
    /// </summary>
    public class StiCrossColumn : StiCrossHeader
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossColumn");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossColumn();
        }
    }
}
