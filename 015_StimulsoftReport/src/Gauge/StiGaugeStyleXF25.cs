using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The blue gauge style: white back, grey scale, blue bars and orange needles.
    /// </summary>
    public class StiGaugeStyleXF25 : StiGaugeStyleXF
    {
        public override StiElementStyleIdent StyleIdent => StiElementStyleIdent.Blue;

        public override bool AllowDashboard => true;

        public StiGaugeStyleXF25()
        {
            this.Core = new StiGaugeStyleCoreXF { Name = "Style25" };
        }
    }
}
