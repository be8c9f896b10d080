using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// A condition of a cross-tab that holds for the first or last Count values of a measure (MeasureField), in the
    /// cells, the headers or the totals that it names.
    /// </summary>
    public class StiCrossTabTopNCondition : StiCondition
    {
        public StiDataTopNMode Mode { get; set; } = StiDataTopNMode.Top;

        public int Count { get; set; } = 5;

        public string MeasureField { get; set; }

        public bool ConditionCell { get; set; } = true;

        public bool ConditionHeader { get; set; }

        public bool ConditionTotal { get; set; } = true;
    }
}
