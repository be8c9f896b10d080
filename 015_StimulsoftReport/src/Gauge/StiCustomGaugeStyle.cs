namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The gauge style that takes its colors from a gauge style of the report (Stimulsoft.Report.StiGaugeStyle),
    /// whose name it bears.
    /// </summary>
    public class StiCustomGaugeStyle : StiGaugeStyleXF
    {
        #region Properties
        public StiCustomGaugeStyleCoreXF CustomCore => base.Core as StiCustomGaugeStyleCoreXF;

        public new StiCustomGaugeStyleCoreXF Core => CustomCore;
        #endregion

        public StiCustomGaugeStyle() : this(null)
        {
        }

        public StiCustomGaugeStyle(StiGaugeStyle reportGaugeStyle)
        {
            base.Core = new StiCustomGaugeStyleCoreXF { ReportGaugeStyle = reportGaugeStyle };
            this.Name = reportGaugeStyle?.Name ?? string.Empty;
        }
    }
}
