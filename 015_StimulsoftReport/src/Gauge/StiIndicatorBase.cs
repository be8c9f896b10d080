using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the elements that show the gauge's value on a scale (needles, bars, markers): the expression of
    /// the value and the value it gave when the report rendered.
    /// </summary>
    public abstract class StiIndicatorBase : StiGaugeElement
    {
        #region Properties
        [StiSerializable]
        public StiValueExpression Value { get; set; } = new StiValueExpression();

        [StiSerializable]
        [DefaultValue(0f)]
        public float ValueObj { get; set; }
        #endregion
    }
}
