/*
 * Shows a report map component, but only renders it once the visual joins the visual tree. The
 * constructor sizes the visual without margins, skips areas under one unit, draws the border and
 * hooks the attach and detach events. Attaching creates an animation map painter and renders it,
 * and detaching cancels the token source. Each handler removes itself, so rendering and
 * cancellation each happen at most once per instance.
 */
using Avalonia.Media;
using Avalonia;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Maps;
using System.Threading;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Context;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiMapVisual : StiComponentVisual
    {        
        #region Fields

        private readonly StiMap comp;
        private readonly StiViewerControl viewer;

        /// <summary>
        /// Created on first attach; null until then.
        /// </summary>
        private StiAvaloniaAnimationMapPainter painter;
        private CancellationTokenSource cancelTokenSource;
        private CancellationToken cancellationToken;

        #endregion

        #region Methods
        private void DrawChart()
        {
            this.painter = new StiAvaloniaAnimationMapPainter(this, this.comp, false);
            this.painter.Render();
        }
        private void This_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            // Unsubscribes before drawing, so a later re-attach does not build a second painter.
            AttachedToVisualTree -= This_AttachedToVisualTree;
            DrawChart();
        }

        /// <summary>
        /// Cancels the token source made in the constructor. The source is never recreated, so it
        /// stays cancelled afterwards.
        /// </summary>
        private void This_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            DetachedFromVisualTree -= This_DetachedFromVisualTree;
            this.cancelTokenSource?.Cancel();
        }

        #endregion

        public StiMapVisual(StiPageVisual pageVisual, StiMap comp, StiViewerControl viewer) : base(pageVisual, comp)
        {
            this.comp = comp;
            this.viewer = viewer;

            InitSize(comp, StiMargins.Empty);

            // A tiny area returns before the token source and event handlers are set up, so such a
            // map never renders.
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1) return;

            this.cancelTokenSource = new CancellationTokenSource();
            this.cancellationToken = this.cancelTokenSource.Token;
            DrawBorder(comp);

            AttachedToVisualTree += This_AttachedToVisualTree;
            DetachedFromVisualTree += This_DetachedFromVisualTree;
        }
    }
}
