using System.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A formatting rule of a pivot table element.
    /// </summary>
    public interface IStiPivotTableElementCondition
    {
        StiPivotTableConditionType ConditionType { get; set; }

        StiFilterCondition Condition { get; set; }

        StiFilterDataType DataType { get; set; }

        string Value { get; set; }

        string KeyValueMeter { get; set; }

        string DestinationValueMeter { get; set; }

        StiConditionPermissions Permissions { get; set; }

        Color BackColor { get; set; }

        Color TextColor { get; set; }

        Font Font { get; set; }

        StiIconAlignment IconAlignment { get; set; }

        Size? IconSize { get; }

        byte[] GetIcon(bool isExporting);

        StiDataTopNMode TopNMode { get; set; }

        int TopNCount { get; set; }

        string MeasureField { get; set; }

        bool TopNConditionCell { get; set; }

        bool TopNConditionHeader { get; set; }

        bool TopNConditionTotal { get; set; }
    }
}
