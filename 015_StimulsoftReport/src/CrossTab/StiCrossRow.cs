using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes a row of a cross-tab: its values are the row headers of the cells.
    /// </summary>
    public class StiCrossRow : StiCrossHeader
    {
        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossRow");

        /// <summary>
        /// Returns the title of the row: the title of the cross-tab named "Row:" and the row's name, or null.
        /// </summary>
        public StiCrossTitle GetCrossRowTitle()
        {
            return CrossTab?.Components.OfType<StiCrossTitle>().FirstOrDefault(t => t.TypeOfComponent == "Row:" + Name);
        }

        /// <summary>
        /// Returns the total of the row, or null.
        /// </summary>
        public StiCrossRowTotal GetCrossRowTotal()
        {
            return Total as StiCrossRowTotal;
        }

        public override Components.StiComponent CreateNew()
        {
            return new StiCrossRow();
        }
    }
}
