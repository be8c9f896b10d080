/*
 * Paints panel dashboard elements. In report painting, the base painting runs first, then a GDI
 * container painter draws the panel's child components. The panel reports the identifier "Panel",
 * and its not-defined and not-enabled overrides are empty, so neither state draws a placeholder.
 */
using System.Drawing;
using SWM = System.Windows.Media;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiPanelElementWpfPainter : StiElementWpfPainter
    {
        #region Methods.Paint.Report
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            base.Paint(component, e);
            // Child components are drawn after the base call, so they appear above whatever the
            // base painter drew.
            new StiContainerGdiPainter().PaintComponents(component as StiContainer, e);
        }

        protected override string GetElementIdent(object element)
        {
            return "Panel";
        }

        public override void PaintNotDefined(SWM.DrawingContext dc, RectangleF rect, IStiElement element, double? zoom = null)
        {
        }

        public override void PaintNotEnabled(SWM.DrawingContext dc, RectangleF rect, IStiElement element, double? zoom = null)
        {
        }
        #endregion
    }
}
