/*
 * Shows a gauge by letting an animation painter draw it once the visual joins the visual tree, and
 * stops the animation when the visual leaves. The constructor skips setup for components under 1
 * unit on either side. Otherwise it creates the cancellation source, adds the render canvas and
 * the border, and hooks both tree events. On attach, the gauge draws through a new painter,
 * renders, and then awaits the animation. Detaching cancels the shared token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Avalonia.VisualTree;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiGaugeVisual : StiComponentVisual
    {
        private StiGauge comp;
        private StiViewerControl viewer;
        private Canvas renderCanvas = new Canvas();

        #region Methods
        
        private StiAvaloniaAnimationGaugePainter painter;
        private CancellationTokenSource cancelTokenSource;
        private CancellationToken cancellationToken;

        private async Task DrawGaugeAsync()
        {
            this.comp.IsAnimation = true;
            // The painter receives the shared token and a rectangle at the origin sized to the
            // component, and it is stored on the component before drawing.
            this.painter = new StiAvaloniaAnimationGaugePainter(this, true, this.comp,  this.cancellationToken, new System.Drawing.RectangleF(0, 0, (float)this.rectComp.Width, (float)this.rectComp.Height), 1.0f);
            this.comp.Painter = this.painter;

            this.comp.DrawGauge(this.painter);
            this.painter.Render();

            await this.painter.StartAnimationAsync();

            // IsAnimation is cleared only after the awaited animation completes.
            this.comp.IsAnimation = false;
        }

        private async void This_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            await DrawGaugeAsync();
        }
        
        private void This_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            // Unhooks itself, so only the first detach cancels the token.
            this.DetachedFromVisualTree -= this.This_DetachedFromVisualTree;
            this.cancelTokenSource?.Cancel();
        }
        #endregion

        public StiGaugeVisual(StiPageVisual pageVisual, StiGauge comp, StiViewerControl viewer)
            :  base(pageVisual, comp)
        {
            this.comp = comp;
            this.viewer = viewer;

            this.IsHitTestVisible = false;
            
            InitSize(comp, StiMargins.Empty);
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1)
                return;
            
            this.cancelTokenSource = new CancellationTokenSource();
            this.cancellationToken = this.cancelTokenSource.Token;

            this.Children.Add(this.renderCanvas);
            
            DrawBorder(comp);

            this.AttachedToVisualTree += this.This_AttachedToVisualTree;
            this.DetachedFromVisualTree += this.This_DetachedFromVisualTree;
        }
    }
}
