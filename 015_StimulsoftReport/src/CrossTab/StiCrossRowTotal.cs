using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes the total of a row of a cross-tab: the header of the cells that total its values.
    /// </summary>
    public class StiCrossRowTotal : StiCrossTotal
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossRowTotal");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossRowTotal();
        }
    }
}
