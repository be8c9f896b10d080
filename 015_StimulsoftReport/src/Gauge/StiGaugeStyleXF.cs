using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the built-in gauge styles (StiGaugeStyleXF25…): a gauge holds one as its Style and takes its
    /// colors through ApplyStyle; the dashboards' gauge elements take its StyleIdent.
    /// </summary>
    public abstract class StiGaugeStyleXF : StiBaseStyle, IStiGaugeStyle
    {
        #region ICloneable
        public override object Clone()
        {
            var style = (StiGaugeStyleXF)base.Clone();
            style.Core = this.Core?.Clone();
            return style;
        }
        #endregion

        #region Properties
        public StiGaugeStyleCoreXF Core { get; set; }

        /// <summary>
        /// The style of the dashboards' elements that this style stands for.
        /// </summary>
        public virtual StiElementStyleIdent StyleIdent => StiElementStyleIdent.Custom;

        /// <summary>
        /// Whether the dashboards' gauge elements offer this style.
        /// </summary>
        public virtual bool AllowDashboard => false;

        public string ServiceName => Core?.LocalizedName;

        public bool ServiceEnabled { get; set; } = true;
        #endregion

        #region Methods
        public bool CompareGaugeStyle(IStiGaugeStyle style)
        {
            if (style == null || style.GetType() != this.GetType()) return false;

            if (this is StiCustomGaugeStyle custom)
                return custom.CustomCore?.ReportStyleName == ((StiCustomGaugeStyle)style).CustomCore?.ReportStyleName;

            return true;
        }

        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// Gives the gauge this style (a copy) and its colors.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var gauge = component as StiGauge;
            if (gauge == null) return;

            gauge.Style = (IStiGaugeStyle)Clone();
            gauge.ApplyStyle(gauge.Style);
        }

        /// <summary>
        /// Draws a preview of the style: its back, border, a scale arc with a needle and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            StiDrawing.FillRectangle(g, Core.Brush, (RectangleF)rect);
            using (var pen = new Pen(Core.BorderColor))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            var size = System.Math.Min(rect.Width, rect.Height) - 8;
            if (size > 0)
            {
                var arc = new Rectangle(rect.X + 4, rect.Y + 4, size, size);
                using (var pen = new Pen(StiBrush.ToColor(Core.ScaleBorderBrush), 3))
                    g.DrawArc(pen, arc, 150, 240);
                using (var pen = new Pen(StiBrush.ToColor(Core.NeedleBrush), 2))
                    g.DrawLine(pen, arc.X + size / 2, arc.Y + size / 2, arc.X + size / 4, arc.Y + size / 4);
            }

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var brush = new SolidBrush(StiBrush.ToColor(Core.TickLabelMajorTextBrush)))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(ToString(), font, brush, rect, format);
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? ServiceName : Name;
        }
        #endregion
    }
}
