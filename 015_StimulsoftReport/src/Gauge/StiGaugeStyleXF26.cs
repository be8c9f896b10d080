using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The Office 2013 gauge style: white back, light scale, dark labels, blue bars and needles.
    /// </summary>
    public class StiGaugeStyleXF26 : StiGaugeStyleXF
    {
        public override StiElementStyleIdent StyleIdent => StiElementStyleIdent.Office2013;

        public override bool AllowDashboard => true;

        public StiGaugeStyleXF26()
        {
            this.Core = new StiGaugeStyleCoreXF
            {
                Name = "Style26",
                BorderColor = Color.FromArgb(171, 171, 171),
                ScaleBrush = new StiSolidBrush(Color.FromArgb(242, 242, 242)),
                ScaleBorderBrush = new StiSolidBrush(Color.FromArgb(191, 191, 191)),
                TickMarkMajorBrush = new StiSolidBrush(Color.FromArgb(68, 68, 68)),
                TickLabelMajorTextBrush = new StiSolidBrush(Color.FromArgb(68, 68, 68)),
                NeedleBrush = new StiSolidBrush(Color.FromArgb(43, 87, 154)),
                BarBrush = new StiSolidBrush(Color.FromArgb(43, 87, 154))
            };
        }
    }
}
