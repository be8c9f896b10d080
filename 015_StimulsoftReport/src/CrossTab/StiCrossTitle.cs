using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes a title of a cross-tab: the title of a row or column ("Row:name", "Col:name") or of the corners.
    /// </summary>
    public class StiCrossTitle : StiCrossField
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossTitle");

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossTitle();
        }
    }
}
