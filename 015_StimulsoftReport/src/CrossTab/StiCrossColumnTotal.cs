using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes the total of a column of a cross-tab: the header of the cells that total its values.
    /// </summary>
    public class StiCrossColumnTotal : StiCrossTotal
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossColumnTotal");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossColumnTotal();
        }
    }
}
