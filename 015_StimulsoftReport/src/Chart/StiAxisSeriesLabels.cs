using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the labels of the series drawn on axes (columns, bars, lines).
    /// </summary>
    public abstract class StiAxisSeriesLabels : StiSeriesLabels, IStiAxisSeriesLabels
    {
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowInPercent { get; set; }
    }
}
