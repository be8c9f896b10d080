using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand beyond the end of the columns, joined to them by a line.
    /// </summary>
    public class StiOutsideAxisLabels : StiOutsideEndAxisLabels, IStiOutsideAxisLabels
    {
        [StiSerializable]
        [DefaultValue(10f)]
        public float LineLength { get; set; } = 10f;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;
    }
}
