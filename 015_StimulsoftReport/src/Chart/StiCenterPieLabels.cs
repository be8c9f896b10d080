using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand in the middle of the slices.
    /// </summary>
    public class StiCenterPieLabels : StiPieSeriesLabels, IStiCenterPieLabels
    {
        [StiSerializable]
        [DefaultValue(false)]
        public bool AutoRotate { get; set; }
    }
}
