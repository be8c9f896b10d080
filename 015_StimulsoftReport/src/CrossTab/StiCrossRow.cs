using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes a row of a cross-tab: its values are the row headers of the cells.
    /// </summary>
    public class StiCrossRow : StiCrossHeader
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossRow");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossRow();
        }
    }
}
