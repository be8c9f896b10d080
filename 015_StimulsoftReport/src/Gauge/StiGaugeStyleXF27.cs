using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The dark gauge style: dark back, light labels, orange needles and bars.
    /// </summary>
    public class StiGaugeStyleXF27 : StiGaugeStyleXF
    {
        public override StiElementStyleIdent StyleIdent => StiElementStyleIdent.Dark;

        public override bool AllowDashboard => true;

        public StiGaugeStyleXF27()
        {
            this.Core = new StiGaugeStyleCoreXF
            {
                Name = "Style27",
                Brush = new StiSolidBrush(Color.FromArgb(51, 51, 51)),
                BorderColor = Color.FromArgb(80, 80, 80),
                ScaleBrush = new StiSolidBrush(Color.FromArgb(70, 70, 70)),
                ScaleBorderBrush = new StiSolidBrush(Color.FromArgb(110, 110, 110)),
                TickMarkMajorBrush = new StiSolidBrush(Color.FromArgb(220, 220, 220)),
                TickLabelMajorTextBrush = new StiSolidBrush(Color.FromArgb(220, 220, 220)),
                NeedleBrush = new StiSolidBrush(Color.FromArgb(255, 163, 72)),
                NeedleCapBrush = new StiSolidBrush(Color.FromArgb(51, 51, 51)),
                BarBrush = new StiSolidBrush(Color.FromArgb(255, 163, 72))
            };
        }
    }
}
