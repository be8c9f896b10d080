/*
 * Draws a report chart into an Avalonia canvas, with animation, once the visual joins the visual
 * tree. The constructor sizes the visual, adds the render canvas and border, and subscribes to
 * attach and detach events. Attaching creates a fresh cancellation token and awaits
 * DrawChartAsync. That method applies the rotation, builds a painting context, has the chart core
 * record its geometry and hands it to the animation painter, then awaits the animation. Detaching
 * cancels the token given to the painter. The chart's IsAnimation flag is set at the start of a
 * draw and cleared once the animation task completes.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Events;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Context;
using ImageRotation = Stimulsoft.Report.Components.StiImageRotation;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiChartVisual : StiComponentVisual
    {
        #region Fields
        private StiChart comp;
        private StiViewerControl viewer;
        private StiAvaloniaAnimationChartPainter painter;
        private Canvas renderCanvas = new Canvas();

        /// <summary>
        /// Replaced on each attach. Its token is passed to the painter's Render call, so cancelling
        /// it on detach can stop work for the current draw.
        /// </summary>
        private System.Threading.CancellationTokenSource cancelTokenSource;
        private System.Threading.CancellationToken cancellationToken;
        #endregion

        #region Methods
        /// <summary>
        /// Reads Width, Height and rectComp, so it must run after the constructor's InitSize has
        /// sized the visual.
        /// </summary>
        private async Task DrawChartAsync()
        {
            comp.IsAnimation = true;

            var rect = StiRoundHelper.GetPaintRectangle(new RectangleD(0, 0, this.Width, this.Height), true);

            #region Apply Rotation

            switch (comp.Rotation)
            {
                case StiImageRotation.Rotate90CCW:
                    this.renderCanvas.RenderTransform = new RotateTransform(-90);
                    break;

                case StiImageRotation.Rotate90CW:
                    this.renderCanvas.RenderTransform = new RotateTransform(90);
                    break;

                case StiImageRotation.Rotate180:
                    this.renderCanvas.RenderTransform = new RotateTransform(180);
                    break;

                case StiImageRotation.FlipVertical:
                    this.renderCanvas.RenderTransform = new ScaleTransform(1, -1);
                    break;

                case StiImageRotation.FlipHorizontal:
                    this.renderCanvas.RenderTransform = new ScaleTransform(-1, 1);
                    break;
            }

            // Quarter turns lay the chart out with width and height swapped. For example, a 300 by
            // 100 visual renders a 100 by 300 chart, which the 90-degree transform turns back to a
            // 300 by 100 footprint.
            if (comp.Rotation == StiImageRotation.Rotate90CW ||
                comp.Rotation == StiImageRotation.Rotate90CCW)
            {
                var oldRect = rect;
                rect.Width = oldRect.Height;
                rect.Height = oldRect.Width;
            }

            #endregion

            // The chart rectangle starts at zero because the chart draws in the render canvas's
            // local coordinates.
            var rectF = new System.Drawing.RectangleF(
                0f, 
                0f, 
                (float)rect.Width, 
                (float)rect.Height);

            this.renderCanvas.Width = rect.Width;
            this.renderCanvas.Height = rect.Height;
            // Clips to the unrotated visual size so rotated or flipped output does not spill past
            // the component's area.
            this.Clip = new RectangleGeometry(new Rect(0, 0, this.Width, this.Height));

            // Background rectangle filled with the component's brush, covering the whole visual
            // rather than the possibly swapped chart rectangle.
            var mask = new Rectangle
            {
                Fill = StiBrushHelper.ToBrush(comp.Brush),
                Width = this.Width,
                Height = this.Height
            };
            this.Children.Add(mask);

            // Animation is turned off only when both sides are under 200. A 150 by 300 chart still
            // animates.
            bool isAnimation = true;
            if (this.rectComp.Height < 200 && this.rectComp.Width < 200)
                isAnimation = false;

            this.painter = new StiAvaloniaAnimationChartPainter(viewer, this, isAnimation);

            StiContext context = new StiContext(painter, isFixedResolution: false, isFixedSize: true, isPrinting: comp.IsPrinting, zoom: (float)comp.Page.Zoom);

            // Core.Render lays the chart out for rectF, and DrawGeom records its shapes into
            // context.Geoms. The painter then turns those geoms into visuals.
            var chartRender = comp.Core.Render(context, rectF, true);
            chartRender.DrawGeom(context);

            painter.Render(context.Geoms, this.cancellationToken);

            await painter.StartAnimationAsync();

            comp.IsAnimation = false;
        }

        /// <summary>
        /// Each attach gets a new token source, so a cancellation from an earlier detach does not
        /// stop this draw.
        /// </summary>
        private async void This_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            cancelTokenSource = new System.Threading.CancellationTokenSource();
            this.cancellationToken = cancelTokenSource.Token;

            await DrawChartAsync();
        }
        #endregion
        private void This_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            this.DetachedFromVisualTree -= This_DetachedFromVisualTree;
            this.cancelTokenSource?.Cancel();
        }

        #region Constructors
        public StiChartVisual(StiPageVisual pageVisual, StiChart comp, StiViewerControl viewer)
            : base(pageVisual, comp)
        {
            this.comp = comp;
            this.viewer = viewer;

            InitSize(comp, StiMargins.Empty);

            // For a component under one unit wide or high, no canvas, border or event handlers are
            // added, so the chart is never drawn.
            if (rectComp.Width < 1 || rectComp.Height < 1)
                return;

            #region Init Cancellation Token
            this.cancelTokenSource = new System.Threading.CancellationTokenSource();
            this.cancellationToken = this.cancelTokenSource.Token;
            #endregion

            this.Children.Add(renderCanvas);

            DrawBorder(comp);
            this.AttachedToVisualTree += This_AttachedToVisualTree;
            this.DetachedFromVisualTree += This_DetachedFromVisualTree;
        }
        #endregion
    }
}
