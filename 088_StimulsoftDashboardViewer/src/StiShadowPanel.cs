/*
 * Paints drop shadows for child element controls directly on the panel surface. On each paint,
 * every visible child implementing IStiElementControl whose element has a visible shadow gets a
 * bitmap from StiSimpleShadowCache. On a cache miss, the bitmap is rendered with
 * StiSimpleShadowPainter and stored. It is then drawn at the painter's computed location, relative
 * to the child's bounds. DisableShadow skips all shadow drawing. The constructor enables double
 * buffering and repaints on resize.
 */
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Dashboard.Viewer.Elements;
using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer
{
    /// <summary>
    /// Represents the class that describes the panel that displays shadows.
    /// </summary>
    [ToolboxItem(false)]
    public class StiShadowPanel : Panel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value indicating that the shadows are not displayed on the panel.
        /// </summary>
        public bool DisableShadow { get; set; } = false;
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first, so shadows are drawn over the panel's background.
            base.OnPaint(e);

            if (this.DisableShadow)
                return;

            var controls = this.Controls.Cast<Control>().Where(c => c is IStiElementControl).Cast<IStiElementControl>();
            foreach (var control in controls)
            {
                var simpleShadow = control.Element as IStiSimpleShadow;
                if (simpleShadow != null && simpleShadow.Shadow.Visible)
                {
                    var ctrl = control as Control;
                    if (ctrl.Visible)
                    {
                        // The rectangle uses the child's bounds in panel coordinates, so the
                        // shadow follows the control's position.
                        var rect = new RectangleD(ctrl.Left, ctrl.Top, ctrl.Width, ctrl.Height);
                        var iBorder = control.Element as IStiSimpleBorder;
                        var iCornerRadius = control.Element as IStiCornerRadius;
                        // If the element has no border, all sides are assumed; the sides are used
                        // only as part of the cache key and are not passed to the painter.
                        var border = iBorder?.Border != null ? iBorder.Border.Side : StiBorderSides.All;

                        // Only circle-shaped buttons get an oval shadow; every other element uses
                        // the rectangular or corner-radius shape.
                        var isButtonOval =
                            simpleShadow is IStiButtonElement &&
                            ((IStiButtonElement)simpleShadow).ShapeType == StiButtonShapeType.Circle;

                        // pageNumber holds the element's report as Base.IStiApp and serves as the
                        // first key for the shadow cache.
                        var pageNumber = control.Element.Report as Base.IStiApp;

                        // The key uses the control's size and not its location, so a moved control
                        // reuses its bitmap while a resized one needs a new one; the scale is
                        // fixed at 1f.
                        var shadowBitmap = StiSimpleShadowCache.GetFromCache(pageNumber,
                            simpleShadow.Shadow,
                            iCornerRadius?.CornerRadius,
                            border,
                            isButtonOval,
                            ctrl.Size,
                            1f);

                        // On a miss, the shadow is rendered and stored under the same key values,
                        // so the next paint of an unchanged control hits the cache.
                        if (shadowBitmap == null)
                        {
                            shadowBitmap = StiSimpleShadowPainter.GetShadowBitmap(rect, simpleShadow.Shadow, iCornerRadius?.CornerRadius, isButtonOval, 1f);
                            StiSimpleShadowCache.AddToCache(pageNumber,
                                simpleShadow.Shadow,
                                shadowBitmap,
                                iCornerRadius?.CornerRadius,
                                border,
                                isButtonOval,
                                ctrl.Size,
                                1f);
                        }
                                
                        // The draw position comes from the rectangle and the shadow settings, so
                        // it can be offset from the control's own location.
                        var locationShadow = StiSimpleShadowPainter.GetShadowLocation(rect, simpleShadow.Shadow, isButtonOval, 1f);
                        e.Graphics.DrawImage(shadowBitmap, locationShadow);
                    }
                }
            }
        }
        #endregion

        #region Constructors
        public StiShadowPanel()
        {
            // Double buffering with all painting in WM_PAINT reduces flicker, and ResizeRedraw
            // repaints shadows when the panel is resized.
            this.SetStyle(
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw, true);
        }
        #endregion
    }
}
